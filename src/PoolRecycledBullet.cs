/*
 * Runs a pooled projectile. GetGunvalue loads damage, speed, knockback, tracking and pool name
 * from a BulletNews and aims the bullet. Update then flies it along its local down axis. It goes
 * back through gamePool.PL_GamePool after 3 seconds, on a Stop trigger, or on a random half of its
 * enemy hits.
 */
using System;
public class PoolRecycledBullet : UnityEngine.MonoBehaviour
{
	private float weaponDamage;
	private float Repel;
	private float Speed;
	private bool Track;
	private float lifeCounter;
	private UnityEngine.GameObject target;
	private GamePool gamePool;
	private bool isGround;
	private float gamePoolTime;
	private string Name;
	public PoolRecycledBullet()
	{
	}
	public virtual void Start()
	{
	}
	public virtual void Update()
	{
		this.gamePoolTime += UnityEngine.Time.deltaTime * 1;
		// The collider, switched off in GetGunvalue, comes back 0.03 s after launch.
		if (this.gamePoolTime >= 0.03f)
		{
			this.transform.GetComponent<UnityEngine.Collider>().enabled = true;
		}
		if (this.gamePoolTime >= 3)
		{
			this.RE_SummonPond();
		}
		// Tracking bullets hold their launch heading for 0.5 s and then re-aim every frame.
		// Setting x to -90 after LookAt turns local down, the axis Translate moves along, toward
		// the target's horizontal bearing.
		if (this.Track == true && this.gamePoolTime >= 0.5f && this.target != null)
		{
			this.transform.LookAt(this.target.transform.position);
			UnityEngine.Vector3 angles = this.transform.localEulerAngles;
			angles.x = -90;
			this.transform.localEulerAngles = angles;
		}
		this.transform.Translate(UnityEngine.Vector3.down * UnityEngine.Time.deltaTime * this.Speed);
	}
	public virtual void GetGunvalue(BulletNews GG)
	{
		this.gamePoolTime = 0;
		this.transform.GetComponent<UnityEngine.Collider>().enabled = false;
		this.target = null;
		this.target = GG.target;
		this.weaponDamage = GG.Data.x;
		this.Speed = GG.Data.y;
		this.Repel = GG.Data.z;
		this.Name = GG.name;
		if (GG.Data.w == 1)
		{
			this.Track = true;
		}
		else
		{
			this.Track = false;
		}
		if (this.Track == false && this.target != null)
		{
			this.transform.LookAt(this.target.transform.position);
			UnityEngine.Vector3 angles = this.transform.localEulerAngles;
			angles.x = -90;
			this.transform.localEulerAngles = angles;
		}
	}
	public virtual void OnTriggerEnter(UnityEngine.Collider other)
	{
		if (other.tag == "Stop")
		{
			this.RE_SummonPond();
		}
		if (other.tag == "enemy")
		{
			UnityEngine.Vector2 Data = new UnityEngine.Vector2();
			Data.x = weaponDamage;
			Data.y = Repel;
			other.BroadcastMessage("takeDamage", Data, UnityEngine.SendMessageOptions.DontRequireReceiver);
			// Range(1, 3) yields 1 or 2, so half the enemy hits return the bullet and the rest let
			// it fly on.
			if (UnityEngine.Random.Range(1, 3) == 1)
			{
				this.RE_SummonPond();
			}
		}
	}
	public virtual void RE_SummonPond()
	{
		this.gamePool = UnityEngine.Object.FindObjectOfType<GamePool>();
		if (this.isGround == true)
		{
			return;
		}
		this.isGround = false;
		this.gamePool.PL_GamePool(this.gameObject, this.Name);
	}
}
