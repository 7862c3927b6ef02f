/*
 * A stone enemy that waits dormant until struck by the player or a weapon, then pushes itself
 * toward the object named Player. Update sets its height from its depth, picks a four-step walk
 * texture from the direction of its velocity, and clears the red damage tint after a quarter
 * second. takeDamage tints it, lowers health and, at zero, spawns a heart or gem plus an explosion
 * before removing itself. Collisions and triggers wake it after half a second, and weapon triggers
 * knock it away from the weapon once awake.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class stonemonster : MonoBehaviour {
	
	public Texture right1;
	public Texture right2;
	public Texture idleRight;
	public Texture left1;
	public Texture left2;
	public Texture idleLeft;
	public Texture up1;
	public Texture up2;
	public Texture idleUp;
	public Texture down1;
	public Texture down2;
	public Texture idleDown;

	public int health = 4;
	public float speed = 3f;
	public AudioClip hurtSound;
	public GameObject heart;
	public GameObject gem;
	public GameObject explosion;
	/// <summary>
	/// Animation phase from 0 to 4, advanced at 6 per second, so one walk cycle takes about two
	/// thirds of a second.
	/// </summary>
	private float counter = 0;
	private float colorCounter = 0;
	/// <summary>
	/// 1 is right, 2 left, 3 up and 4 down; the idle texture shown when still depends on it.
	/// </summary>
	private int direction = 4;
	/// <summary>
	/// Starts false, so the enemy neither moves nor animates until a collision or trigger wakes it.
	/// </summary>
	private bool isAlive;
	private GameObject target;

	public virtual void Start() {
		target = GameObject.Find("Player");

	}

	public virtual void Update() {
		Vector3 playerDirection;
		
		Vector3 W = transform.position;
		// Height follows depth: at z = 100 the y becomes -100/10000 + 0.5 = 0.49.
		W.y = -transform.position.z/10000 + 0.5f;
		transform.position = W;
		
		if(isAlive==true)
		{
			counter += Time.deltaTime*6;

			if(target != null)
			{
				playerDirection = target.transform.position - transform.position;
				playerDirection = playerDirection.normalized;
				// Scaling by deltaTime keeps the push steady across frame rates; speed 3 gives 600
				// times deltaTime each frame.
				GetComponent<Rigidbody>().AddForce(playerDirection*speed*200*Time.deltaTime);
			}
			
			// The four velocity checks are independent, so when moving diagonally the later z
			// checks overwrite the direction and texture set by the x checks.
			if(GetComponent<Rigidbody>().velocity.x > 0.5)
			{
				direction = 1;
				if(counter > 0f && counter < 1f && GetComponent<Renderer>().material.mainTexture != right1)
					GetComponent<Renderer>().material.mainTexture = right1;
				if(counter > 1f && counter < 2f && GetComponent<Renderer>().material.mainTexture != idleRight)
					GetComponent<Renderer>().material.mainTexture = idleRight;
				if(counter > 2f && counter < 3f && GetComponent<Renderer>().material.mainTexture != right2)
					GetComponent<Renderer>().material.mainTexture = right2;
				if(counter > 3f && counter < 4f && GetComponent<Renderer>().material.mainTexture != idleRight)
					GetComponent<Renderer>().material.mainTexture = idleRight;
				if(counter > 4)
					counter = 0;
			}
			
			if(GetComponent<Rigidbody>().velocity.x < -0.5)
			{
				direction = 2;
				if(counter > 0f && counter < 1f && GetComponent<Renderer>().material.mainTexture != left1)
					GetComponent<Renderer>().material.mainTexture = left1;
				if(counter > 1f && counter < 2f && GetComponent<Renderer>().material.mainTexture != idleLeft)
					GetComponent<Renderer>().material.mainTexture = idleLeft;
				if(counter > 2f && counter < 3f && GetComponent<Renderer>().material.mainTexture != left2)
					GetComponent<Renderer>().material.mainTexture = left2;
				if(counter > 3f && counter < 4f && GetComponent<Renderer>().material.mainTexture != idleLeft)
					GetComponent<Renderer>().material.mainTexture = idleLeft;
				if(counter > 4)
					counter = 0;
			}
			
			if(GetComponent<Rigidbody>().velocity.z > 0.5)
			{
				direction = 3;
				if(counter > 0f && counter < 1f && GetComponent<Renderer>().material.mainTexture != up1)
					GetComponent<Renderer>().material.mainTexture = up1;
				if(counter > 1f && counter < 2f && GetComponent<Renderer>().material.mainTexture != idleUp)
					GetComponent<Renderer>().material.mainTexture = idleUp;
				if(counter > 2f && counter < 3f && GetComponent<Renderer>().material.mainTexture != up2)
					GetComponent<Renderer>().material.mainTexture = up2;
				if(counter > 3f && counter < 4f && GetComponent<Renderer>().material.mainTexture != idleUp)
					GetComponent<Renderer>().material.mainTexture = idleUp;
				if(counter > 4)
					counter = 0;
			}
			
			if(GetComponent<Rigidbody>().velocity.z < -0.5)
			{
				direction = 4;
				if(counter > 0f && counter < 1f && GetComponent<Renderer>().material.mainTexture != down1)
					GetComponent<Renderer>().material.mainTexture = down1;
				if(counter > 1f && counter < 2f && GetComponent<Renderer>().material.mainTexture != idleDown)
					GetComponent<Renderer>().material.mainTexture = idleDown;
				if(counter > 2f && counter < 3f && GetComponent<Renderer>().material.mainTexture != down2)
					GetComponent<Renderer>().material.mainTexture = down2;
				if(counter > 3f && counter < 4f && GetComponent<Renderer>().material.mainTexture != idleDown)
					GetComponent<Renderer>().material.mainTexture = idleDown;
				if(counter > 4)
					counter = 0;
			}
			
			// Only an exactly zero velocity shows the idle texture.
			if(GetComponent<Rigidbody>().velocity == new Vector3(0,0,0))
			{
				if(direction == 1)
					GetComponent<Renderer>().material.mainTexture = idleRight;
				if(direction == 2)
					GetComponent<Renderer>().material.mainTexture = idleLeft;
				if(direction == 3)
					GetComponent<Renderer>().material.mainTexture = idleUp;
				if(direction == 4)
					GetComponent<Renderer>().material.mainTexture = idleDown;
			}
		}
		
		// takeDamage lowers green to 0.5, and once 0.25 seconds pass all three channels return to
		// 1, which ends this check.
		if(GetComponent<Renderer>().material.color.g != 1)
		{
			colorCounter += Time.deltaTime;
			if(colorCounter > 0.25f)
			{
				Color C = GetComponent<Renderer>().material.color;
				C.r = 1;
				C.g = 1;
				C.b = 1;
				GetComponent<Renderer>().material.color = C;
			}
		}
	}

	public virtual void takeDamage(int damage)
	{
		if(isAlive==true)
		{
			GetComponent<AudioSource>().PlayOneShot(hurtSound);	
			Color C = GetComponent<Renderer>().material.color;
			C.r = 1;
			C.g = .5f;
			C.b = .5f;
			GetComponent<Renderer>().material.color = C;
			colorCounter = 0;
			
			health -= damage;
			if(health <= 0) {
				// The upper bound is exclusive, so the result is 1, 2 or 3 and a heart drops one
				// time in three.
				int randomnum = Random.Range(1, 4); 
				if(randomnum == 2){		Instantiate(this.heart, transform.position, Quaternion.Euler(-90, 180, 0));		}
				else		{		Instantiate(this.gem, transform.position, Quaternion.Euler(-90, 180, 0));		} 
				Instantiate(this.explosion, transform.position, Quaternion.Euler(-90, 180, 0));
				// Destroy takes effect at the end of the frame, so the velocity reset below still
				// runs.
				Destroy(gameObject);
			}	
			
			GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
		}
	}

	public virtual System.Collections.IEnumerator OnCollisionEnter(Collision other) {
		// Reads as Player-while-dormant or weapon-while-dormant; each such contact during the
		// half-second wait starts another wake-up.
		if(other.collider.tag == "Player" && isAlive==false || other.collider.tag == "weapon" && isAlive==false) {
			GetComponent<Renderer>().material.mainTexture = idleDown;
			yield return new WaitForSeconds(0.5f);
			GetComponent<Rigidbody>().isKinematic = false;
			isAlive = true;
		}
	}
	
	public virtual System.Collections.IEnumerator OnTriggerEnter(Collider other) {
		if(isAlive==true && other.tag == "weapon")
		{
			// Each axis is pushed to 12 away from the weapon only when the weapon lies more than
			// 0.25 off centre on that axis.
			if(other.transform.position.x < transform.position.x -.25f) {	Vector3 V = GetComponent<Rigidbody>().velocity;	V.x = 12;	GetComponent<Rigidbody>().velocity = V;	}
			if(other.transform.position.x > transform.position.x + .25f) {	Vector3 V = GetComponent<Rigidbody>().velocity;	V.x = -12;	GetComponent<Rigidbody>().velocity = V;	}
			if(other.transform.position.z < transform.position.z -.25f) {	Vector3 V = GetComponent<Rigidbody>().velocity;	V.z = 12;	GetComponent<Rigidbody>().velocity = V;	}
			if(other.transform.position.z > transform.position.z + .25f) {	Vector3 V = GetComponent<Rigidbody>().velocity;	V.z = -12;	GetComponent<Rigidbody>().velocity = V;	}
		}
		
		// Wakes the enemy the same way a collision does.
		if(isAlive==false && other.tag == "weapon") {
			GetComponent<Renderer>().material.mainTexture = idleDown;
			yield return new WaitForSeconds(0.5f);
			GetComponent<Rigidbody>().isKinematic = false;
			isAlive = true;
		}
	}

    public virtual void Main () {
    }
}
