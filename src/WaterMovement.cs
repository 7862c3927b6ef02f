/// <summary>
/// Animates a water surface every frame by scrolling its material's texture offset diagonally,
/// overriding its alpha and setting its tiling; the three public fields, given defaults in the
/// constructor, set scroll rate, transparency and tile count.
/// </summary>
public class WaterMovement : UnityEngine.MonoBehaviour
{
	public float speed;
	public float alpha;
	public float waveScale;
	public WaterMovement()
	{
		this.speed = 0.7f;
		this.alpha = 0.5f;
		this.waveScale = 3f;
	}
	/// <summary>
	/// The offset bounces between 0 and 15 (PingPong to 100, times 0.15), scrolling diagonally.
	/// </summary>
	public virtual void Update()
	{
		float t = UnityEngine.Time.time;
		// At speed 0.7 and time 10, PingPong(7, 100) is 7, giving offset 1.05 on both axes.
		float x = UnityEngine.Mathf.PingPong(t * this.speed, 100) * 0.15f;
		this.gameObject.GetComponent<UnityEngine.Renderer>().material.mainTextureOffset = new UnityEngine.Vector2(x, x);
		UnityEngine.Color color = this.gameObject.GetComponent<UnityEngine.Renderer>().material.color;
		color.a = this.alpha;
		this.gameObject.GetComponent<UnityEngine.Renderer>().material.color = color;
		this.gameObject.GetComponent<UnityEngine.Renderer>().material.mainTextureScale = new UnityEngine.Vector2(this.waveScale, this.waveScale);
	}
}
