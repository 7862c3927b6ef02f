using UnityEngine;
using System.Collections;

// it controls the player health and damage
// it uses the PlayerPrefs function to store the player's health
// between levels.

public class playerhealth : MonoBehaviour {
	// the three gui textures
	public GUITexture heart1;
	public GUITexture heart2;
	public GUITexture heart3;

	// the three textures that will be applied to the gui health bar
	// start with full health texture, then half, then empty
	public Texture whole;
	public Texture half;
	public Texture empty;

	// health damaged sound object
	public AudioClip hurtSound;

	// health given sound object
	public AudioClip heartSound;

	// storage object for the current player's health
	int health;
	float colorCounter = 0;
	void OnLevelWasLoaded() {
		// Volume 0 marks a death from the previous level, so a new level restores full health and
		// undoes the drag freeze.
		if(GetComponent<AudioSource>().volume == 0) {
			GetComponent<Rigidbody>().drag = 0;// 血重置
			health = 6;
			updateHearts();
			GetComponent<AudioSource>().volume = 0.3f;
		}else {
			updateHearts();
		}
	}

	void Start() {
		// grab the player's health value from the PlayerPrefs object
		// if this is the first level they will start off with 6 health
		// every level afterwards will carry over their health from the previous level
		health = (int)PlayerPrefs.GetFloat("playerHealth");

		// in case we die we need to restart the level with our health original
		// 6 to start out those three hearts
		// if the player doesn't die game just moves on to next level
		if (health == 0) {
			health = 6;
			PlayerPrefs.SetFloat("playerHealth", health);
		}

		// update the gui health hearts no matter what
		updateHearts();
	}

	void Update() {
		// A red channel below 1 marks the hurt flash; the colour is restored after 0.33 seconds.
		if(GetComponent<Renderer>().material.color.r != 1) {
			colorCounter += Time.deltaTime;
			if(colorCounter > 0.33f) {
				Color color = GetComponent<Renderer>().material.color;
				color.r = color.g = 1;
				GetComponent<Renderer>().material.color = color;
			}
		}	

		// cause the player's death if the player's health drops below zero
		if (health <= 0 && GetComponent<AudioSource>().volume != 0) {
			// A drag of 1000 stops the rigidbody from moving while the death sequence runs.
			GetComponent<Rigidbody>().drag = 1000;
			GetComponent<AudioSource>().volume = 0;
			StartCoroutine (prepDeath ());
		}

	}

	// method to handle player being hit on the collider
	// using OnCollisionStay here because the player
	// has a rigidbody attach to it
	void OnCollisionStay(Collision other) {
		// if the player's collider is hit by an object 
		// that is tagged as an enemy then deal the damage
		// to the player's health
		if (other.collider.tag == "enemy") {
			// flash the player's sprite with the rapid color switch trick we did for
			// every time the sprite is hit
			if(GetComponent<Renderer>().material.color.r == 1) {
				health -= 1;
				// play the hurt sound byte
				GetComponent<AudioSource>().PlayOneShot(hurtSound);
				Color color = GetComponent<Renderer>().material.color;
				color.r = color.g = 0.6f;
				GetComponent<Renderer>().material.color = color;
				colorCounter = 0;
				updateHearts();
			}
		}
	}

	// method to handle the player grabbing an object tagged as a heart
	void OnTriggerEnter(Collider other) {
		// add two health points for each heart you grab
		if (other.tag == "heart") {
			// destroy the heart after it has been touched or grabbed
			Destroy(other.gameObject);
			
			// play the grab heart sound byte
			GetComponent<AudioSource>().PlayOneShot(heartSound);
			
			// add 2 health points in either
			health += 2;
			
			// update our gui health bar
			updateHearts();
		}
	}

	public void fullHealth()
	{
		health = 6;
		GetComponent<AudioSource>().PlayOneShot(heartSound);
		updateHearts();
	}
		
		
	// method to update the gui textures being seen on screen
	public void updateHearts() {
		// if our health is greater than 6 then it has to equal full
		// health three hearts at all times, so adjust it to 6
		// and make sure the player can't exceed it
		if (health > 6) {
			health = 6;
		}

		// if health is full then we show all three hearts at full health
		if (health == 6) {
			heart1.GetComponent<GUITexture>().texture = whole;
			heart2.GetComponent<GUITexture>().texture = whole;
			heart3.GetComponent<GUITexture>().texture = whole;
		}

		// if health is one less than full health start showing half heart
		if (health == 5) {
			heart1.GetComponent<GUITexture>().texture = whole;
			heart2.GetComponent<GUITexture>().texture = whole;
			heart3.GetComponent<GUITexture>().texture = half;
		}

		// if health is two less than full health show two hearts at full, and third empty
		if (health == 4) {
			heart1.GetComponent<GUITexture>().texture = whole;		
			heart2.GetComponent<GUITexture>().texture = whole;
			heart3.GetComponent<GUITexture>().texture = empty;
		}

		// if health is three less than health show one heart full, and second heart
		// half and last heart empty
		if (health == 3) {
			heart1.GetComponent<GUITexture>().texture = whole;		
			heart2.GetComponent<GUITexture>().texture = half;
			heart3.GetComponent<GUITexture>().texture = empty;
		}

		// if we are low on health then we only show one heart full and other two empty
		// there is no half, just empty
		if (health == 2) {
			heart1.GetComponent<GUITexture>().texture = whole;		
			heart2.GetComponent<GUITexture>().texture = empty;
			heart3.GetComponent<GUITexture>().texture = empty;
		}

		// if there is only one health left then we will show one heart in half
		// and the other two empty
		if (health == 1) {
			heart1.GetComponent<GUITexture>().texture = half;		
			heart2.GetComponent<GUITexture>().texture = empty;
			heart3.GetComponent<GUITexture>().texture = empty;
		}

		// if health drops to zero then all the hearts are empty
		// and it tells the player should be dead
		if (health <= 0) {
			heart1.GetComponent<GUITexture>().texture = empty;		
			heart2.GetComponent<GUITexture>().texture = empty;
			heart3.GetComponent<GUITexture>().texture = empty;
		}
			
		// store the health in PlayerPrefs so that it carries its
		// value after we start the next level
		PlayerPrefs.SetFloat("playerHealth", health);
	}
	public IEnumerator prepDeath() {
		// Health is reset before the wait but shown only afterwards, so the empty hearts stay
		// visible during the fade.
		health = 6;// 重置
		GameObject findFader = GameObject.Find("fader");
		findFader.BroadcastMessage("setGameOver", SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(1.5f);
		updateHearts();//更新
		// The respawn point is fixed; its y of 0.5 matches the depth formula at z = 0.
		transform.position = new Vector3(-2.5f, 0.5f, 3.5f); // 归位
	}
}
