// SKELETON
using UnityEngine;

public class UILabel : MonoBehaviour {
	public string text;
	public Color color;
}
