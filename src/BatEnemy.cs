/*
 * Runs one enemy. Each frame it ties its height to its depth. When the player is within 14 units
 * on both x and z, it cycles four texture frames, turns to face the player and pushes toward them.
 * takeDamage handles hits: it lowers HP, tints the material red, stores the knockback speed that
 * OnTriggerEnter uses and opens a health bar that OnGUI draws for two seconds. At zero HP it
 * either instantiates heart or calls gamePool.PL_Money, then spawns explosion and destroys itself.
 * Start must run first, because it caches the player, camera, pool, bar textures and HP.
 */
using System;
public class BatEnemy : UnityEngine.MonoBehaviour
{
	public UnityEngine.Texture[] AnimationFrames;
	public float HPMAX;
	private float HP;
	public float Speed;
	public UnityEngine.GameObject heart;
	public UnityEngine.GameObject gem;
	public UnityEngine.AudioClip hurtSound;
	public UnityEngine.GameObject explosion;
	private float distance;
	private float zdistance;
	private float counter;
	private float colorCounter;
	private UnityEngine.GameObject target;
	private float InjuredRepel;
	private bool mainTexturenegative;
	private float npcHeight;
	private UnityEngine.Camera camera1;
	private UnityEngine.Texture2D blood_red;
	private UnityEngine.Texture2D blood_black;
	private bool Draw_Rotate;
	private float Draw_Time;
	private float Display_width;
	private float Display_High;
	private GamePool gamePool;
	/// <summary>
	/// Display_width and Display_High are the pixel size of the GUI group that clips the black bar
	/// in OnGUI; the red group reuses the height.
	/// </summary>
	public BatEnemy()
	{
		this.Display_width = 21;
		this.Display_High = 4;
	}
	public virtual void Start()
	{
		this.gamePool = UnityEngine.Object.FindObjectOfType<GamePool>();
		this.target = UnityEngine.GameObject.Find("Player");
		this.blood_red = (UnityEngine.Texture2D)UnityEngine.Resources.Load("GI0029", typeof(UnityEngine.Texture));
		this.blood_black = (UnityEngine.Texture2D)UnityEngine.Resources.Load("GI0028", typeof(UnityEngine.Texture));
		this.camera1 = UnityEngine.GameObject.Find("Main Camera").GetComponent<UnityEngine.Camera>();
		this.HP = this.HPMAX;
		// npcHeight is the collider's height times localScale.y, plus one unit; OnGUI adds it to
		// the position so the bar sits above the sprite.
		this.npcHeight = this.GetComponent<UnityEngine.Collider>().bounds.size.y * this.transform.localScale.y + 1;
	}
	public virtual void Update()
	{
		UnityEngine.Vector3 position = this.transform.position;
		// Height follows depth, overriding whatever the rigidbody did: z = 100 gives y = 0.49, z =
		// -100 gives 0.51.
		position.y = -this.transform.position.z / 10000 + 0.5f;
		this.transform.position = position;
		// counter grows 8 per second, so each of the four frames lasts about an eighth of a
		// second.
		this.counter += UnityEngine.Time.deltaTime * 8;
		this.distance = this.target.transform.position.x - this.transform.position.x;
		this.zdistance = this.target.transform.position.z - this.transform.position.z;
		// With absolute offsets, the range test is a 14 by 14 square around the player, not a
		// circle.
		if (this.distance < 0)
			this.distance *= -1;
		if (this.zdistance < 0)
			this.zdistance *= -1;
		if (this.distance < 14 && this.zdistance < 14)
		{
			// The checks run in order and the last one that passes decides: with counter 2.5 the
			// texture ends as frame 2. AnimationFrames needs at least four entries.
			if (this.counter > 0 && this.GetComponent<UnityEngine.Renderer>().material.mainTexture != this.AnimationFrames[0])
			{
				this.GetComponent<UnityEngine.Renderer>().material.mainTexture = this.AnimationFrames[0];
			}
			if (this.counter > 1 && this.GetComponent<UnityEngine.Renderer>().material.mainTexture != this.AnimationFrames[1])
			{
				this.GetComponent<UnityEngine.Renderer>().material.mainTexture = this.AnimationFrames[1];
			}
			if (this.counter > 2 && this.GetComponent<UnityEngine.Renderer>().material.mainTexture != this.AnimationFrames[2])
			{
				this.GetComponent<UnityEngine.Renderer>().material.mainTexture = this.AnimationFrames[2];
			}
			if (this.counter > 3 && this.GetComponent<UnityEngine.Renderer>().material.mainTexture != this.AnimationFrames[3])
			{
				this.GetComponent<UnityEngine.Renderer>().material.mainTexture = this.AnimationFrames[3];
			}
			if (this.counter > 4)
				this.counter = 0;
			if (this.target != null)
			{
				UnityEngine.Vector3 direction = this.target.transform.position - this.transform.position;
				// mainTexturenegative records whether scale.x is negated, so the flip happens once
				// per change of side: negated while the player is to the right, absolute again
				// when they are to the left.
				if (direction.x > 0 && this.mainTexturenegative == false)
				{
					this.mainTexturenegative = true;
					UnityEngine.Vector3 scale = this.transform.localScale;
					scale.x = -this.transform.localScale.x;
					this.transform.localScale = scale;
				}
				if (direction.x < 0 && this.mainTexturenegative == true)
				{
					this.mainTexturenegative = false;
					UnityEngine.Vector3 scale = this.transform.localScale;
					scale.x = UnityEngine.Mathf.Abs(this.transform.localScale.x);
					this.transform.localScale = scale;
				}
				// Normalizing makes the push independent of distance; Speed 2 at 0.02 s per frame
				// gives a force of magnitude 4.
				direction = direction.normalized;
				this.GetComponent<UnityEngine.Rigidbody>().AddForce(direction * this.Speed * 100 * UnityEngine.Time.deltaTime);
			}
		}
		// A hit sets green to 0; while that tint lasts, colorCounter times it, and after 0.2 s the
		// material returns to opaque white.
		if (this.GetComponent<UnityEngine.Renderer>().material.color.g != 1)
		{
			this.colorCounter += UnityEngine.Time.deltaTime;
			if (this.colorCounter > 0.2f)
			{
				this.GetComponent<UnityEngine.Renderer>().material.color = new UnityEngine.Color(1, 1, 1, 1);
			}
		}
	}
	public virtual void OnGUI()
	{
		if (this.Draw_Rotate == true)
		{
			// The point above the bat is projected to the screen; GUI y starts at the top, so it
			// is flipped against Screen.height.
			UnityEngine.Vector3 v = new UnityEngine.Vector3(this.transform.position.x, this.transform.position.y + this.npcHeight, this.transform.position.z);
			UnityEngine.Vector2 v2 = (UnityEngine.Vector2)this.camera1.WorldToScreenPoint(v);
			v2 = new UnityEngine.Vector2(v2.x, UnityEngine.Screen.height - v2.y);
			UnityEngine.Vector2 labelSize = UnityEngine.GUI.skin.label.CalcSize(new UnityEngine.GUIContent(this.blood_black));
			// A 20-pixel red texture at HP 30 of HPMAX 60 gives 10. The int cast truncates, so
			// health worth less than one pixel shows no red.
			int redWidth = (int)(this.blood_red.width * this.HP / this.HPMAX);
			// OnGUI runs for layout and repaint events; the timer advances once a frame, on repaint.
			if (UnityEngine.Event.current.type == UnityEngine.EventType.Repaint)
				this.Draw_Time += UnityEngine.Time.deltaTime * 1;
			// The bar hides two seconds after the latest hit, because takeDamage zeroes Draw_Time
			// each time.
			if (this.Draw_Time >= 2)
			{
				this.Draw_Rotate = false;
				this.Draw_Time = 0;
			}
			UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(v2.x - labelSize.x / 2, v2.y - labelSize.y, this.Display_width, this.Display_High));
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0, 0, labelSize.x, labelSize.y - 6), this.blood_black);
			UnityEngine.GUI.EndGroup();
			// The second group's width redWidth clips the red texture, which is what shows the
			// remaining health.
			UnityEngine.GUI.BeginGroup(new UnityEngine.Rect(v2.x - labelSize.x / 2, v2.y - labelSize.y, redWidth, this.Display_High));
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(0, 0, labelSize.x, labelSize.y - 6), this.blood_red);
			UnityEngine.GUI.EndGroup();
		}
	}
	/// <summary>
	/// damage.x is the HP lost and damage.y the knockback speed; the bullet classes broadcast this
	/// Vector2.
	/// </summary>
	public virtual void takeDamage(UnityEngine.Vector2 damage)
	{
		this.gamePool.PL_T0703(new UnityEngine.Vector3(this.transform.position.x, 2.3f, this.transform.position.z), new UnityEngine.Vector3(-33, 0, 0));
		this.Draw_Rotate = true;
		this.Draw_Time = 0;
		// Kept for OnTriggerEnter, which sets the velocity to this speed, pointing away from the
		// weapon.
		this.InjuredRepel = damage.y;
		this.GetComponent<UnityEngine.AudioSource>().PlayOneShot(this.hurtSound);
		// Resetting colorCounter makes repeated hits extend the tint.
		this.GetComponent<UnityEngine.Renderer>().material.color = new UnityEngine.Color(1, 0, 0, 0.5f);
		this.colorCounter = 0;
		this.HP -= damage.x;
		if (this.HP <= 0)
		{
			this.HP = 0;
			// The integer Range excludes 4, so randomnum is 1, 2 or 3, giving one chance in three
			// of a heart.
			int randomnum = UnityEngine.Random.Range(1, 4);
			if (randomnum == 2)
			{
				UnityEngine.Object.Instantiate(this.heart, this.transform.position, UnityEngine.Quaternion.Euler(-90, 180, 0));
			}
			else
			{
				this.gamePool.PL_Money(this.transform.position, new UnityEngine.Vector3(-90, 180, 0));
			}
			UnityEngine.Object.Instantiate(this.explosion, this.transform.position, UnityEngine.Quaternion.Euler(-90, 180, 0));
			// Destroy takes effect after the current frame, so the velocity reset below still
			// runs.
			UnityEngine.Object.Destroy(this.gameObject);
		}
		this.GetComponent<UnityEngine.Rigidbody>().velocity = new UnityEngine.Vector3(0, 0, 0);
	}
	public virtual void OnCollisionEnter(UnityEngine.Collision other)
	{
		// A Player contact sends GetInjured(10) to the object cached as target, not to other.
		if (other.transform.tag == "Player")
		{
			target.SendMessage("GetInjured", 10);
		}
		// Each axis is checked separately: if the other body is more than 0.25 beyond the bat,
		// velocity on that axis becomes 8 away from it. Other at x 3 and bat at x 5 gives 3 <
		// 4.75, so velocity.x = 8. This runs for every collision.
		if (other.transform.position.x < this.transform.position.x - 0.25f)
		{
			UnityEngine.Vector3 velocity = this.GetComponent<UnityEngine.Rigidbody>().velocity;
			velocity.x = 8;
			this.GetComponent<UnityEngine.Rigidbody>().velocity = velocity;
		}
		if (other.transform.position.x > this.transform.position.x + 0.25f)
		{
			UnityEngine.Vector3 velocity = this.GetComponent<UnityEngine.Rigidbody>().velocity;
			velocity.x = -8;
			this.GetComponent<UnityEngine.Rigidbody>().velocity = velocity;
		}
		if (other.transform.position.z < this.transform.position.z - 0.25f)
		{
			UnityEngine.Vector3 velocity = this.GetComponent<UnityEngine.Rigidbody>().velocity;
			velocity.z = 8;
			this.GetComponent<UnityEngine.Rigidbody>().velocity = velocity;
		}
		if (other.transform.position.z > this.transform.position.z + 0.25f)
		{
			UnityEngine.Vector3 velocity = this.GetComponent<UnityEngine.Rigidbody>().velocity;
			velocity.z = -8;
			this.GetComponent<UnityEngine.Rigidbody>().velocity = velocity;
		}
	}
	public virtual void OnTriggerEnter(UnityEngine.Collider other)
	{
		// The same per-axis push, but only for weapon triggers, and at the InjuredRepel speed from
		// the latest takeDamage.
		if (other.tag == "weapon")
		{
			if (other.transform.position.x < this.transform.position.x - 0.25f)
			{
				UnityEngine.Vector3 velocity = this.GetComponent<UnityEngine.Rigidbody>().velocity;
				velocity.x = this.InjuredRepel;
				this.GetComponent<UnityEngine.Rigidbody>().velocity = velocity;
			}
			if (other.transform.position.x > this.transform.position.x + 0.25f)
			{
				UnityEngine.Vector3 velocity = this.GetComponent<UnityEngine.Rigidbody>().velocity;
				velocity.x = -this.InjuredRepel;
				this.GetComponent<UnityEngine.Rigidbody>().velocity = velocity;
			}
			if (other.transform.position.z < this.transform.position.z - 0.25f)
			{
				UnityEngine.Vector3 velocity = this.GetComponent<UnityEngine.Rigidbody>().velocity;
				velocity.z = this.InjuredRepel;
				this.GetComponent<UnityEngine.Rigidbody>().velocity = velocity;
			}
			if (other.transform.position.z > this.transform.position.z + 0.25f)
			{
				UnityEngine.Vector3 velocity = this.GetComponent<UnityEngine.Rigidbody>().velocity;
				velocity.z = -this.InjuredRepel;
				this.GetComponent<UnityEngine.Rigidbody>().velocity = velocity;
			}
		}
	}
}
