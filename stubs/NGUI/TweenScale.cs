// Stand-in for NGUI's scale tween: Play runs the scale from `from` to `to` over `duration` seconds.
using UnityEngine;

public class TweenScale : MonoBehaviour
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;
	public float duration = 1f;
	float elapsed;
	bool playing;

	public void ResetToBeginning()
	{
		elapsed = 0f;
		transform.localScale = from;
	}

	public void Play()
	{
		playing = true;
	}

	void Update()
	{
		if (!playing) return;
		elapsed += Time.deltaTime;
		float f = duration > 0f ? Mathf.Clamp01(elapsed / duration) : 1f;
		transform.localScale = Vector3.Lerp(from, to, f);
		if (f >= 1f) playing = false;
	}
}
