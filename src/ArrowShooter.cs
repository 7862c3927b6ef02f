/*
 * Fires one arrow per reset. Update adds up the time since the last resetBow, and after 0.125
 * seconds it swaps in the drawn texture and spawns an arrow. The drawn texture also works as the
 * fired flag, so no further arrow spawns until resetBow restores the idle texture and zeroes the
 * counter.
 */
using UnityEngine;

[System.Serializable]
public class ArrowShooter : MonoBehaviour {

	public Texture BowIdleTexture;
	public Texture BowDrawnTexture;
	public GameObject arrow;
	public float arrowSpeed = 16;
	private float counter;
	private float randAngle;

	public ArrowShooter () {
	}

	public virtual void Update (){
		// Height follows depth as y = 0.5 - z/10000, so z = 200 gives y = 0.48.
		float posY = -this.transform.position.z / 10000f + 0.5f;
		this.transform.position = new Vector3(this.transform.position.x,posY,this.transform.position.z);
		counter = counter + Time.deltaTime;
		if (!(counter <= 0.125f)) {
		if (this.GetComponent<Renderer>().material.mainTexture != BowDrawnTexture) {
			this.GetComponent<Renderer>().material.mainTexture = BowDrawnTexture;
			// Integer Random.Range excludes the maximum, so the spread is -2 to 1 degrees.
			randAngle = Random.Range(-2,2);
			GameObject arrows = (GameObject) Instantiate(arrow, 
				new Vector3(this.transform.position.x,0.5f,this.transform.position.z), 
				Quaternion.Euler(-90,this.transform.localEulerAngles.z + 180 + randAngle, 0));
			arrows.GetComponent<Rigidbody>().velocity = arrows.transform.up * -arrowSpeed;
		}
		}
	}

	public virtual void resetBow (){
		counter = 0;
		this.GetComponent<Renderer>().material.mainTexture = BowIdleTexture;
	}
}
