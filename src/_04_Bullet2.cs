/*
 * Runs a pooled projectile. GetGunvalue sets it up from a BulletNews: Data x is damage, y speed, z
 * knockback, and w of 1 turns tracking on. It then flies along its local down axis. GetGunvalue
 * never touches the collider, and an enemy hit does not return the bullet, so one bullet can
 * damage several enemies until a Stop trigger or 3 seconds send it back through
 * gamePool.PL_GamePool.
 */
using System;
public class _04_Bullet2 : UnityEngine.MonoBehaviour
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
	public _04_Bullet2()
	{
	}
	public virtual void Start()
	{
	}
	public virtual void Update()
	{
		this.gamePoolTime += UnityEngine.Time.deltaTime * 1;
		if (this.gamePoolTime >= 3)
		{
			this.RE_SummonPond();
		}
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
		// A non-tracking bullet is aimed only once, here; x of -90 points local down toward the
		// target horizontally.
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
			// The Vector2 carries damage and knockback for takeDamage; DontRequireReceiver lets
			// targets without takeDamage pass silently.
			other.BroadcastMessage("takeDamage", Data, UnityEngine.SendMessageOptions.DontRequireReceiver);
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
