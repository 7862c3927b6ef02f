/*
 * An orthographic camera that zooms in after a level loads and follows the object named Player
 * with a dead zone. Start sets the first size, 8 for level B01 and 25 elsewhere. Update shrinks
 * the size toward 8 and keeps the camera's x, and z if enabled, within deadZone of the player.
 */
using UnityEngine;

[System.Serializable]
public class camerafollow : MonoBehaviour {

	public float deadZone;
	public bool followVertical;
	public bool followHorizontal = true;
	private GameObject target;

	public camerafollow () {
	}

	public virtual void Start (){
		if (Application.loadedLevelName == "B01") {this.GetComponent<Camera>().orthographicSize = 8;}
		else {this.GetComponent<Camera>().orthographicSize = 25;}
		target = GameObject.Find("Player");
	}

	public virtual void Update (){
		// The three checks run one after another, so the rate depends on the size. Above 15 it
		// shrinks by 4+3+2 = 9 per second, between 10 and 15 by 5, and between 8.1 and 10 by 2. It
		// stops once the size is 8.1 or less.
		if (this.GetComponent<Camera>().orthographicSize > 8) {if(this.GetComponent<Camera>().orthographicSize > 15) {this.GetComponent<Camera>().orthographicSize = this.GetComponent<Camera>().orthographicSize - Time.deltaTime * 4;}}
		if (this.GetComponent<Camera>().orthographicSize > 8) {if(this.GetComponent<Camera>().orthographicSize > 10) {this.GetComponent<Camera>().orthographicSize = this.GetComponent<Camera>().orthographicSize - Time.deltaTime * 3;}}
		if (this.GetComponent<Camera>().orthographicSize > 8) {if(this.GetComponent<Camera>().orthographicSize > 8.1f) {this.GetComponent<Camera>().orthographicSize = this.GetComponent<Camera>().orthographicSize - Time.deltaTime * 2;}}
		if (target != null) {
			if (followHorizontal == true) {
				// Clamps rather than centres: with deadZone 2 and the player at x 10, a camera at
				// x 13 snaps to 12.
				if (this.transform.position.x >= target.transform.position.x + deadZone) {this.transform.position = new Vector3(target.transform.position.x + deadZone, this.transform.position.y, this.transform.position.z);}
				if (this.transform.position.x <= target.transform.position.x - deadZone) {this.transform.position = new Vector3(target.transform.position.x - deadZone, this.transform.position.y, this.transform.position.z);}
			}
			if (followVertical == true) {
				if (this.transform.position.z >= target.transform.position.z + deadZone) {this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, target.transform.position.z + deadZone);}
				if (this.transform.position.z <= target.transform.position.z - deadZone) {this.transform.position = new Vector3(this.transform.position.x, this.transform.position.y, target.transform.position.z - deadZone);}
			}
		}
	}
}
