// SKELETON
using UnityEngine;

public class UIScrollBar : MonoBehaviour {
}
