// SKELETON
using UnityEngine;

public class UIGrid : MonoBehaviour {
}
