// Stand-in for NGUI's scroll bar: a behaviour the menu holds, with only the members the scripts use.
using UnityEngine;

public class UIScrollBar : MonoBehaviour
{
}
