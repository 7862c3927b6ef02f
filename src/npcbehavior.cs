/*
 * Moves an NPC by its Rigidbody and picks its texture each frame from the velocity: a four-frame
 * walk cycle while it moves along an axis, and an idle frame for its last facing once it stops.
 * NPCs that can move wander in random timed bursts, while fixed ones only turn to random facings.
 * A collision with the player pauses wandering. npctalk calls talking and findPlayerDirection by
 * message, which freezes the NPC and turns it toward the player.
 */
using UnityEngine;

public class npcbehavior : MonoBehaviour {

	//移動ON/OFF
	public bool canMove = true;
	public Texture idleLeft;
	public Texture idleRight;
	public Texture idleUp;
	public Texture idleDown;
	
	public Texture left1;
	public Texture left2;
	
	public Texture right1;
	public Texture right2;
	
	public Texture up1;
	public Texture up2;
	
	public Texture down1;
	public Texture down2;
	
	public float speed = 3;
	/// <summary>
	/// Walk-cycle clock: it grows by 6 per second and wraps past 4, so each of the four frames
	/// lasts about 1/6 s.
	/// </summary>
	private float counter;

	/// <summary>
	/// Values 1 to 4 walk left, right, up or down; 5 to 8 stand still.
	/// </summary>
	private int randDir;
	private float randTime;
	/// <summary>
	/// Facing used for the idle frame: 1 right, 2 left, 3 up, 4 down. It stays 0 until first set,
	/// and 0 shows no idle frame.
	/// </summary>
	private int direction;
//確認是否有被推
	private bool beingPushed;
	
	private bool isTalking;

	private GameObject target;


	public virtual void Start ()
	{
		//目標
		target = GameObject.Find("Player");
		//是否可以移動
		if(canMove == false){//限制不能動
		// High drag keeps a fixed NPC from sliding when it is pushed.
		GetComponent<Rigidbody>().drag = 150;
		}else{//可以動
		GetComponent<Rigidbody>().drag = 0;
		}

		
	}

	public virtual void Update () {
		//為了跟玩家互動
		// Ties height to depth so villagers further forward sit slightly higher; z = 1000 gives y
		// = 0.4.
		Vector3 position = transform.position;
		position.y = -transform.position.z/10000+0.5f;
		transform.position = position;
		
		
		counter += Time.deltaTime * 6;
		randTime -= Time.deltaTime;
		
		if(GetComponent<Rigidbody>().velocity.x > 0.5f){
			
			direction = 1; //right
			
			// A counter exactly on a whole number matches no range, so the texture stays unchanged
			// for that frame.
			if(counter > 0 && counter < 1)
				if(GetComponent<Renderer>().material.mainTexture != right1)
					GetComponent<Renderer>().material.mainTexture = right1;
			if(counter > 1 && counter < 2)
				if(GetComponent<Renderer>().material.mainTexture != idleRight)
					GetComponent<Renderer>().material.mainTexture = idleRight;
			
			if(counter > 2 && counter < 3)
				if(GetComponent<Renderer>().material.mainTexture != right2)
					GetComponent<Renderer>().material.mainTexture = right2;
			if(counter > 3 && counter < 4)
				if(GetComponent<Renderer>().material.mainTexture != idleRight)
					GetComponent<Renderer>().material.mainTexture = idleRight;
			
			if(counter > 4)
				counter = 0;
		}
		
		if(GetComponent<Rigidbody>().velocity.x < -0.5f){//npc拿想要跑去的方向的東西給我看，我看完之後就會決定我要怎麼跟他走
			direction = 2; //left
			
			if(counter > 0 && counter < 1)
				if(GetComponent<Renderer>().material.mainTexture != left1)
					GetComponent<Renderer>().material.mainTexture = left1;
			if(counter > 1 && counter < 2)
				if(GetComponent<Renderer>().material.mainTexture != idleLeft)
					GetComponent<Renderer>().material.mainTexture = idleLeft;
			
			if(counter > 2 && counter < 3)
				if(GetComponent<Renderer>().material.mainTexture != left2)
					GetComponent<Renderer>().material.mainTexture = left2;
			
			if(counter > 3 && counter < 4)
				if(GetComponent<Renderer>().material.mainTexture != idleLeft)
					GetComponent<Renderer>().material.mainTexture = idleLeft;
			
			if(counter > 4)
				counter = 0;
		}
		
		// Up and down are checked after left and right, so on a diagonal push the vertical frames
		// win.
		if(GetComponent<Rigidbody>().velocity.z > 0.5f){
			
			direction = 3; //up
			
			if(counter > 0 && counter < 1)
				if(GetComponent<Renderer>().material.mainTexture != up1)
					GetComponent<Renderer>().material.mainTexture = up1;
			if(counter > 1 && counter < 2)
				if(GetComponent<Renderer>().material.mainTexture != idleUp)
					GetComponent<Renderer>().material.mainTexture = idleUp;
			
			if(counter > 2 && counter < 3)
				if(GetComponent<Renderer>().material.mainTexture != up2)
					GetComponent<Renderer>().material.mainTexture = up2;
			
			if(counter > 3 && counter < 4)
				if(GetComponent<Renderer>().material.mainTexture != idleUp)
					GetComponent<Renderer>().material.mainTexture = idleUp;
			
			if(counter > 4)
				counter = 0;
		}
		
		if(GetComponent<Rigidbody>().velocity.z < -0.5f){
			
			direction = 4; //down
			
			if(counter > 0 && counter < 1)
				if(GetComponent<Renderer>().material.mainTexture != down1)
					GetComponent<Renderer>().material.mainTexture = down1;
			if(counter > 1 && counter < 2)
				if(GetComponent<Renderer>().material.mainTexture != idleDown)
					GetComponent<Renderer>().material.mainTexture = idleDown;
			
			if(counter > 2 && counter < 3)
				if(GetComponent<Renderer>().material.mainTexture != down2)
					GetComponent<Renderer>().material.mainTexture = down2;
			
			if(counter > 3 && counter < 4)
				if(GetComponent<Renderer>().material.mainTexture != idleDown)
					GetComponent<Renderer>().material.mainTexture = idleDown;

			if(counter > 4)
				counter = 0;
		}
		
		// Idle frames apply only when the velocity is exactly zero, not when it is merely below
		// the 0.5 walk threshold.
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
		
		if(canMove){    	//npc的調用那個canMove確認他是否可以動
			//我與npc是否兩個在交談
			if(!isTalking){
				
				// Random.Range(0, 3.5f) gives a float from 0 to 3.5 and Random.Range(1, 9) gives
				// an int from 1 to 8, so half the draws make the NPC stand still.
				if(randTime < 0){
					randTime = Random.Range(0, 3.5f);
					randDir = Random.Range(1, 9);
				}else
					GetComponent<Rigidbody>().velocity = new Vector3(0,0,0);
			}
			
			// While the NPC is pushed or talking, its velocity is left alone and drag 100 stops
			// it. Otherwise the velocity zeroed above is set again from randDir every frame.
			if(!beingPushed && !isTalking)
			{
			GetComponent<Rigidbody>().drag = 0;
			
				if(randTime > 0)
				{
					// Example: randDir 3 with speed 3 gives a velocity of (0, 0, 3), which the
					// walk animation reads as up.
					if(randDir == 1)
					GetComponent<Rigidbody>().velocity = new Vector3(-speed, 0, 0);
					if(randDir == 2)
					GetComponent<Rigidbody>().velocity = new Vector3(speed, 0, 0);
					if(randDir == 3)
					GetComponent<Rigidbody>().velocity = new Vector3(0, 0, speed);
					if(randDir == 4)
					GetComponent<Rigidbody>().velocity = new Vector3(0, 0, -speed);
					
					if(randDir >= 5 && randDir <= 8)
					GetComponent<Rigidbody>().velocity = new Vector3(0, 0, 0);
				}
			}else
			
			{
			GetComponent<Rigidbody>().drag = 100;
			}
		}
		// Fixed NPCs never walk. The int Range calls give a wait of 1, 2 or 3 s and a facing from
		// 1 to 4, which the idle block shows while the NPC is still.
		if(!canMove){
			if(!isTalking)
				if(randTime < 0){
				randTime = Random.Range(1, 4);
				direction = Random.Range(1, 5);
			}
		}
	
	}


/// <summary>
/// Touching the player sets randTime to 2 and randDir to 5, so the NPC stands still until those 2 s
/// run out.
/// </summary>
public virtual void OnCollisionEnter(Collision other) {
		//如果是玩家就會停止走動
		if(other.collider.tag == "Player"){
			beingPushed = true;
			randTime = 2;
			randDir = 5;
		}
		
		//如果是玩家射出的箭就會被消滅
		if(other.collider.name == "arrow(Clone)")
			Destroy(other.gameObject);
	}
	/// <summary>
	/// This fires when any collider leaves, not only the player.
	/// </summary>
	public virtual void OnCollisionExit(Collision other) {
		//走開以後會停止被推現象
		beingPushed = false;
	}
	
	
	/// <summary>
	/// A state of 1 starts talking and 0 ends it; other values change nothing.
	/// </summary>
	public virtual void talking(float state){
		if(state == 1)
			isTalking = true;
		if(state == 0)
			isTalking = false;
	}
	
	//npc會轉向玩家的方向
	public virtual void findPlayerDirection(){
		// Faces along the axis with the larger gap to the player. If that gap is within 0.5, or
		// the two gaps tie, the direction is kept. Example: dx -2 and dz 1 give 2, left.
		float distanceX = target.transform.position.x - transform.position.x;
		float distanceZ = target.transform.position.z - transform.position.z;
		
		//左
		if(distanceX < -0.5f && Mathf.Abs(distanceX)>Mathf.Abs(distanceZ))
			direction = 2;
		
		//右
		if(distanceX > 0.5f && Mathf.Abs(distanceX) > Mathf.Abs(distanceZ))
			direction = 1;
		
		//下
		if(distanceZ < -0.5f && Mathf.Abs(distanceZ)>Mathf.Abs(distanceX))
			direction = 4;
		
		//上
		if(distanceZ > 0.5f && Mathf.Abs(distanceZ)>Mathf.Abs(distanceX))
			direction = 3;
	}
	
	
	public virtual void Main () {

	}
}
