/*
 * On collision with the Player, it starts the fader's fast fade-out and waits 0.25 seconds. It
 * then moves the player to teleportX and teleportZ, keeping its height, and loads sceneName.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class doormanager : MonoBehaviour {

	public string sceneName;
	public float teleportX;
	public float teleportZ;

	public doormanager () {
	}

	public virtual IEnumerator OnCollisionEnter (Collision other){
		if (other.collider.tag == "Player") {
			GameObject fader = GameObject.Find("fader");
			fader.BroadcastMessage("FastFadeOut", SendMessageOptions.DontRequireReceiver);
			yield return new WaitForSeconds (0.25f);
			Vector3 teleported = other.transform.position;
			teleported.x = teleportX;
			teleported.z = teleportZ;
			other.transform.position = teleported;
			Application.LoadLevel(sceneName);
		}
	}
}
