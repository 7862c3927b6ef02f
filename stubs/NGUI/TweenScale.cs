// SKELETON
using UnityEngine;

public class TweenScale : MonoBehaviour {
	public void ResetToBeginning() {}
	public void Play() {}
}
