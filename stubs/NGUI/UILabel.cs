// Stand-in for NGUI's text label, with only the members the scripts use.
using UnityEngine;

public class UILabel : MonoBehaviour
{
	public string text;
	public Color color = Color.white;
}
