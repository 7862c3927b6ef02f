/*
 * Runs a pooled projectile. GetGunvalue sets it up from a BulletNews and Update flies it along its
 * local down axis at Speed. Its collider is off at launch and comes on after 0.03 s. A tracking
 * bullet re-aims each frame after 0.5 s. It returns to the pool through gamePool.PL_GamePool under
 * its Name after 3 s, on a Stop trigger, or on the first enemy it hits.
 */
using System;
public class _04_Bullet3 : UnityEngine.MonoBehaviour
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
	public _04_Bullet3()
	{
	}
	public virtual void Start()
	{
	}
	public virtual void Update()
	{
		this.gamePoolTime += UnityEngine.Time.deltaTime * 1;
		if (this.gamePoolTime >= 0.03f)
		{
			this.transform.GetComponent<UnityEngine.Collider>().enabled = true;
		}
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
		// With the collider off until Update's 0.03 s check, a just-launched bullet fires no
		// triggers at its spawn point.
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
			// Every enemy hit ends this bullet, right after the damage is broadcast.
			this.RE_SummonPond();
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
