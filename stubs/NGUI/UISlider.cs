// SKELETON
using UnityEngine;

public class UISlider : MonoBehaviour {
	public float value;
	public float sliderValue;
}
