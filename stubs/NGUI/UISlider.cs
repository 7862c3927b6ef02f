// Stand-in for NGUI's slider, with only the members the scripts use.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	float current;

	// The fill, 0 to 1; sliderValue is the older name of the same value.
	public float value { get { return current; } set { current = Mathf.Clamp01(value); } }
	public float sliderValue { get { return value; } set { this.value = value; } }
}
