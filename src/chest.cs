/*
 * A treasure chest whose opened state is saved in PlayerPrefs under chestId, where the default 0
 * means still closed. While the Player stays in the trigger and a touch lands in the target screen
 * region, it spawns the treasures and saves the chest as opened. It then shows the open texture
 * and, half a second later, sets the parent's height from its depth.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class chest : MonoBehaviour {

	public string chestId;
	public GameObject treasure1;
	public int t1Quantity = 1;
	public GameObject treasure2;
	public int t2Quantity = 1;
	public Texture chestOpen;
	public Texture chestClosed;
	private bool canCollect = true;

	public virtual void Start (){
		if (PlayerPrefs.GetFloat(chestId) == 0) {
			canCollect = true;
			this.transform.parent.GetComponent<Renderer>().material.mainTexture = chestClosed;
		}
		else {
			canCollect = false;
			this.transform.parent.GetComponent<Renderer>().material.mainTexture = chestOpen;
			float posY = -this.transform.position.z / 10000f + 0.5f;
			this.transform.parent.localPosition = new Vector3(this.transform.parent.localPosition.x, posY, this.transform.parent.localPosition.z);
		}
	}

	public virtual IEnumerator OnTriggerStay (Collider other){
		if (Input.touchCount >= 1) {
		foreach (Touch tch in Input.touches) {
		// Screen coordinates start at the bottom left and use integer division. On a 1280 by 720
		// screen, a touch counts when x is above 640 and below 960 and y is below 480.
		if (tch.position.x > Screen.width / 2) {
			if (tch.position.x < Screen.width / 4 * 3) {
				if (tch.position.y < Screen.height / 3 * 2) {
					if (other.name == "Player") {
					if (canCollect) {
						if (t1Quantity > 0) {
							this.giveTreasureOne();
						}
						if (t2Quantity > 0) {
							this.giveTreasureTwo();
						}
						canCollect = false;
						PlayerPrefs.SetFloat(chestId, 1);
						this.transform.parent.GetComponent<Renderer>().material.mainTexture = chestOpen;
						yield return new WaitForSeconds (0.5f);
						float posY = -this.transform.position.z / 10000f + 0.5f;
						this.transform.parent.localPosition = new Vector3(this.transform.parent.localPosition.x, posY, this.transform.parent.localPosition.z);
					}
					}
				}
			}
		}
		}
		}
	}

	/// <summary>
	/// The recursion spawns t1Quantity copies and leaves the count at 0, so a quantity of 3 gives
	/// three instances.
	/// </summary>
	public virtual void giveTreasureOne (){
		if (t1Quantity > 0) {
			Instantiate(treasure1,this.transform.position, Quaternion.Euler(-90, 180,
				0));
			t1Quantity--;
			giveTreasureOne();
		}
	}

	public virtual void giveTreasureTwo (){
		if (t2Quantity > 0) {
			Instantiate(treasure2,this.transform.position, Quaternion.Euler(-90, 180,
				0));
			t2Quantity--;
			giveTreasureTwo();
		}
	}
}
