/*
 * A wandering enemy that loops three textures and picks a random move every few seconds.
 * takeDamage tints it, stops it and zeroes hurtCounter, which pauses wandering for 0.125 seconds
 * so knockback set in OnTriggerEnter can carry it; Update later clears the tint. At zero health it
 * drops a heart or a gem, spawns an explosion and destroys itself.
 */
using UnityEngine;

[System.Serializable]
public class SlimeEnemy : MonoBehaviour {

	public Texture blob1;
	public Texture blob2;
	public Texture blob3;
	public int health;
	public float speed = 3;
	public AudioClip hurtSound;
	public GameObject heart;
	public GameObject GemPrefab;
	public GameObject explosion;
	private float counter;
	private int randDir;
	private float randTime;
	private float colorCounter;
	private float hurtCounter;

	public SlimeEnemy () {
		health = 2;
	}

	public virtual void Update (){
		float posY = -this.transform.position.z / 10000f + 0.5f;
		this.transform.position = new Vector3(this.transform.position.x,posY,this.transform.position.z);
		// The counter is scaled by 8, so each texture shows for 1/8 second and the three-frame
		// loop repeats every 3/8 second.
		counter = counter + Time.deltaTime * 8;
		randTime = randTime - Time.deltaTime;
		if (counter > 0 && counter < 1 && this.GetComponent<Renderer>().material.mainTexture != blob1) {this.GetComponent<Renderer>().material.mainTexture = blob1;}
		if (counter > 1 && counter < 2 && this.GetComponent<Renderer>().material.mainTexture != blob2) {this.GetComponent<Renderer>().material.mainTexture = blob2;}
		if (counter > 2 && counter < 3 && this.GetComponent<Renderer>().material.mainTexture != blob3) {this.GetComponent<Renderer>().material.mainTexture = blob3;}
		if (!(counter <= 3)) {counter = 0;}
		// When the countdown runs out, it picks a duration of 0 to 3.5 seconds and a direction
		// from 1 to 7, since integer Random.Range excludes 8. Values 5 to 7 mean standing still,
		// so about three picks in seven are idle.
		if (randTime < 0) {
			randTime = Random.Range(0f,3.5f);
			randDir = Random.Range(1,8);
		}
		// hurtCounter starts at zero, so a new slime also waits 0.125 seconds before its first
		// move.
		if (hurtCounter > 0.125f) {
		if (randTime > 0) {
		if (randDir == 1) {this.GetComponent<Rigidbody>().velocity = new Vector3(-speed,0,0);}
		if (randDir == 2) {this.GetComponent<Rigidbody>().velocity = new Vector3(speed,0,0);}
		if (randDir == 3) {this.GetComponent<Rigidbody>().velocity = new Vector3(0,0,speed);}
		if (randDir == 4) {this.GetComponent<Rigidbody>().velocity = new Vector3(0,0,-speed);}
		if (randDir >= 5 && randDir <= 7) {this.GetComponent<Rigidbody>().velocity = new Vector3(0,0,0);}
		}
		} else {hurtCounter = hurtCounter + Time.deltaTime;}
		// colorCounter only advances while red is not 1, that is after a hit; 0.25 seconds later
		// red and blue return to 1.
		if (this.GetComponent<Renderer>().material.color.r != 1) {
			colorCounter = colorCounter + Time.deltaTime;
			if (colorCounter > 0.25f) {
				Color restored = this.GetComponent<Renderer>().material.color;
				restored.r = 1;
				restored.b = 1;
				this.GetComponent<Renderer>().material.color = restored;
			}
		}
	}

	public virtual void takeDamage (int damage){
		this.GetComponent<AudioSource>().PlayOneShot(hurtSound);
		Color hurt = this.GetComponent<Renderer>().material.color;
		hurt.r = 0.5f;
		hurt.b = 0.5f;
		this.GetComponent<Renderer>().material.color = hurt;
		colorCounter = 0;
		health = health - damage;
		if (health <= 0) {
			int randomnum;
			// The result is 1 to 3, so a heart drops about one time in three and a gem drops
			// otherwise.
			randomnum = Random.Range(1,4);
			if (randomnum == 2) {
				Instantiate(heart, new Vector3(this.transform.position.x,this.transform.position.y,this.transform.position.z), Quaternion.Euler(-90,180, 0));
			}
			else {
				Instantiate(GemPrefab, new Vector3(this.transform.position.x,this.transform.position.y,this.transform.position.z), Quaternion.Euler(-90,180, 0));
			}
			Instantiate(explosion, new Vector3(this.transform.position.x,this.transform.position.y,this.transform.position.z), Quaternion.Euler(-90,180, 0));
			// Destroy takes effect at the end of the frame, so the lines after this block still
			// run.
			Destroy(this.gameObject);
		}
		this.GetComponent<Rigidbody>().velocity = new Vector3(0,0,0);
		hurtCounter = 0;
	}

	public virtual void OnTriggerEnter(Collider other) {
		if (other.tag == "weapon") {
			// Knocks the slime away at 12 units per second from a weapon more than 0.25
			// off-centre; a diagonal hit sets both x and z.
			if (other.transform.position.x < this.transform.position.x - 0.25f) {Vector3 knock = this.GetComponent<Rigidbody>().velocity; knock.x = 12; this.GetComponent<Rigidbody>().velocity = knock;}
			if (other.transform.position.x > this.transform.position.x + 0.25f) {Vector3 knock = this.GetComponent<Rigidbody>().velocity; knock.x = -12; this.GetComponent<Rigidbody>().velocity = knock;}
			if (other.transform.position.z < this.transform.position.z - 0.25f) {Vector3 knock = this.GetComponent<Rigidbody>().velocity; knock.z = 12; this.GetComponent<Rigidbody>().velocity = knock;}
			if (other.transform.position.z > this.transform.position.z + 0.25f) {Vector3 knock = this.GetComponent<Rigidbody>().velocity; knock.z = -12; this.GetComponent<Rigidbody>().velocity = knock;}
		}
	}
}
