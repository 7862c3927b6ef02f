/*
 * A one-shot explosion effect that plays its sound on Start. It then steps through three textures
 * at twelve per second and destroys itself once the counter passes 3, about a quarter second after
 * spawning.
 */
using UnityEngine;

[System.Serializable]
public class explosion : MonoBehaviour {

	public Texture explosion1;
	public Texture explosion2;
	public Texture explosion3;
	public AudioClip explosionSound;
	private float counter;

	public explosion () {
	}

	public virtual void Start (){
		this.GetComponent<AudioSource>().PlayOneShot(explosionSound);
	}

	public virtual void Update (){
		counter = counter + Time.deltaTime * 12;
		// The checks have no upper bound, so each later texture overrides the earlier ones as the
		// counter grows.
		if (counter > 0 && this.GetComponent<Renderer>().material.mainTexture != explosion1) {this.GetComponent<Renderer>().material.mainTexture = explosion1;}
		if (counter > 1 && this.GetComponent<Renderer>().material.mainTexture != explosion2) {this.GetComponent<Renderer>().material.mainTexture = explosion2;}
		if (counter > 2 && this.GetComponent<Renderer>().material.mainTexture != explosion3) {this.GetComponent<Renderer>().material.mainTexture = explosion3;}
		if (!(counter <= 3)) {Destroy(this.gameObject);}
	}
}
