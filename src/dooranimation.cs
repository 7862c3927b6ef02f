/*
 * Shows the open texture on the parent with a sound when an object tagged Player enters this
 * trigger. It shows the closed texture with the same sound when that object leaves.
 */
using UnityEngine;

[System.Serializable]
public class dooranimation : MonoBehaviour {

	public Texture closedDoor;
	public Texture openDoor;
	public AudioClip doorSound;

	public dooranimation () {
	}

	public virtual void OnTriggerEnter (Collider other){
		if (other.tag == "Player") {
			this.GetComponent<AudioSource>().PlayOneShot(doorSound);
			this.transform.parent.GetComponent<Renderer>().material.mainTexture = openDoor;
		}
	}

	public virtual void OnTriggerExit (Collider other){
		if (other.tag == "Player") {
			this.GetComponent<AudioSource>().PlayOneShot(doorSound);
			this.transform.parent.GetComponent<Renderer>().material.mainTexture = closedDoor;
		}
	}
}
