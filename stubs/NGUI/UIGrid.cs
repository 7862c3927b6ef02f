// Stand-in for NGUI's grid: a behaviour the menu holds and enables, with only the members the scripts use.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
}
