/*
 * Checks GamePool's projectiles and effects. Prefab registers an inactive template, PL_Bullet or
 * PL_T0703 takes an instance out and launches it, and the test runs time forward. Tests then check
 * position, collider state, the hits logged on Hit and the return to inactive. A later launch of
 * the same name must hand back the same object.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class ObjectPoolTests
{
	/// <summary>
	/// Each test starts on an empty engine.
	/// </summary>
	public ObjectPoolTests() { EngineHost.Reset(); }

	// What an enemy or the player answers to a hit.
	public class Hit : MonoBehaviour
	{
		/// <summary>
		/// Hits in arrival order: a Vector2 from takeDamage, a float from GetInjured.
		/// </summary>
		public List<object> got = new List<object>();
		public void takeDamage(Vector2 d) { got.Add(d); }
		public void GetInjured(float f) { got.Add(f); }
	}

	internal static GamePool Pool() { return new GameObject("GamePool").AddComponent<GamePool>(); }

	// A prefab as Resources holds it (inactive): collider, renderer, rigidbody and the script.
	internal static T Prefab<T>(string name, string path = null) where T : Component
	{
		var go = new GameObject(name);
		// Made inactive before the components are added, so the template's scripts do not start.
		go.SetActive(false);
		go.AddComponent<BoxCollider>(); go.AddComponent<MeshRenderer>(); go.AddComponent<Rigidbody>();
		// Registered under path when one is given, otherwise under name.
		EngineHost.RegisterResource(path ?? name, go);
		return go.AddComponent<T>();
	}

	internal static Collider Body(Vector3 pos, string tag = "enemy")
	{
		var go = new GameObject(tag); go.tag = tag; go.transform.position = pos;
		go.AddComponent<Hit>();
		return go.AddComponent<BoxCollider>();
	}

	/// <summary>
	/// Passes when the two points are within 0.05 units.
	/// </summary>
	static void Near(Vector3 want, Vector3 got) { Assert.True((want - got).magnitude < 0.05f, want + " != " + got); }

	[Fact]
	public void BulletFromThePoolHurtsAnEnemyAndIsReused()
	{
		var pool = Pool(); Prefab<_04_Bullet3>("MS9");
		// Rotation (-90,90,0) heads it along +x at speed 10; the Vector4's x and z, 7 and 3, come
		// back as the damage.
		pool.PL_Bullet("MS9", Vector3.zero, new Vector3(-90, 90, 0), new Vector4(7, 10, 3, 0), null);
		var b = Object.FindObjectOfType<_04_Bullet3>();
		Assert.False(b.GetComponent<Collider>().enabled);
		EngineHost.Run(0.5f);
		// 0.5 s at 10 units per second gives x 5; the collider, off at launch, is on by then.
		Near(new Vector3(5, 0, 0), b.transform.position);
		Assert.True(b.GetComponent<Collider>().enabled);
		var enemy = Body(b.transform.position);
		b.SendMessage("OnTriggerEnter", enemy);
		Assert.Equal(new Vector2(7, 3), enemy.GetComponent<Hit>().got[0]);
		Assert.False(b.gameObject.activeSelf);
		// The spent bullet is the one handed out again, placed at the new origin.
		pool.PL_Bullet("MS9", Vector3.one, new Vector3(-90, 0, 0), new Vector4(7, 10, 3, 0), null);
		Assert.Same(b, Object.FindObjectOfType<_04_Bullet3>());
		Near(Vector3.one, b.transform.position);
	}

	[Fact]
	public void BulletsAimHomePierceAndTimeOut()
	{
		var pool = Pool(); Prefab<PoolRecycledBullet>("B1"); Prefab<_04_Bullet2>("B2");
		var enemy = Body(new Vector3(10, 0, 0));
		// Homing: along its heading (+z) for 0.5 s, then toward the target.
		pool.PL_Bullet("B1", Vector3.zero, new Vector3(-90, 0, 0), new Vector4(1, 10, 0, 1), enemy.gameObject);
		var b1 = Object.FindObjectOfType<PoolRecycledBullet>();
		EngineHost.Run(0.48f);
		Near(new Vector3(0, 0, 4.8f), b1.transform.position);
		EngineHost.Run(0.3f);
		Assert.True(b1.transform.position.x > 2);
		// Not homing: aimed at the target once, at launch.
		pool.PL_Bullet("B2", Vector3.zero, new Vector3(-90, 0, 0), new Vector4(1, 10, 0, 0), enemy.gameObject);
		var b2 = Object.FindObjectOfType<_04_Bullet2>();
		EngineHost.Run(0.2f);
		Near(new Vector3(2, 0, 0), b2.transform.position);
		// _04_Bullet2 passes through enemies and stops at walls.
		b2.SendMessage("OnTriggerEnter", enemy);
		Assert.Single(enemy.GetComponent<Hit>().got);
		Assert.True(b2.gameObject.activeSelf);
		// A collider tagged Stop ends it.
		b2.SendMessage("OnTriggerEnter", Body(Vector3.zero, "Stop"));
		Assert.False(b2.gameObject.activeSelf);
		// B1 times out between 2.78 s and 2.88 s after its launch.
		EngineHost.Run(2f);
		Assert.True(b1.gameObject.activeSelf);
		EngineHost.Run(0.1f);
		Assert.False(b1.gameObject.activeSelf);
	}

	[Fact]
	public void MissileFliesBlastsHurtsThePlayerAndGoesBack()
	{
		var pool = Pool(); var m = Prefab<Missile>("MS01");
		// A speed range of 5 to 5 fixes the speed; AttackRange 4 becomes the blast box size.
		m.Attack = 10; m.SpeedRange = new Vector2(5, 5); m.AttackRange = 4; m.Duration = 1;
		m.ExplTexture = new Texture[] { new Texture(), new Texture(), new Texture(), new Texture() };
		var player = Body(new Vector3(3, 0, 0), "Player");
		pool.PL_Bullet("MS01", Vector3.zero, new Vector3(-90, 0, 0), new Vector4(2, 0, 0, 0), player.gameObject);
		var c = Object.FindObjectOfType<Missile>();
		var box = (BoxCollider)c.GetComponent<Collider>();
		// At 0.4 s the box is still 1; by 0.6 s the missile is past x 2.6, near the player at 3,
		// and the box is 4.
		EngineHost.Run(0.4f);
		Assert.Equal(Vector3.one, box.size);
		EngineHost.Run(0.2f);
		Assert.True(c.transform.position.x > 2.6f);
		Assert.Equal(new Vector3(4, 4, 4), box.size);
		c.SendMessage("OnTriggerEnter", player);
		// The expected damage is 20.
		Assert.Equal(20f, player.GetComponent<Hit>().got[0]);
		EngineHost.Run(0.1f);
		Assert.Same(m.ExplTexture[1], c.GetComponent<Renderer>().material.mainTexture);
		// At 1.6 s the collider is off, but the object stays active until the 5 s run ends.
		EngineHost.Run(0.9f);
		Assert.False(box.enabled);
		Assert.True(c.gameObject.activeSelf);
		EngineHost.Run(5f);
		Assert.False(c.gameObject.activeSelf);
		// Reused; a repeated blast goes back as soon as its Duration ends.
		c.Repeated = true;
		// Launched with zero vectors; the first frame and the unit box are restored on reuse.
		pool.PL_Bullet("MS01", Vector3.zero, Vector3.zero, Vector4.zero, c.gameObject);
		Assert.Same(c, Object.FindObjectOfType<Missile>());
		Assert.Same(m.ExplTexture[0], c.GetComponent<Renderer>().material.mainTexture);
		Assert.Equal(Vector3.one, box.size); // it flies at its own size, not the last blast's
		EngineHost.Run(1.1f);
		Assert.False(c.gameObject.activeSelf);
	}

	[Fact]
	public void EffectGoesBackEveryReTime()
	{
		var pool = Pool(); var fx = Prefab<_99_ReGamePool>("T0703");
		// Re_Time 1 s.
		fx.Name = "T0703"; fx.Re_Time = 1;
		pool.PL_T0703(new Vector3(1, 2, 3), new Vector3(-33, 0, 0));
		var e = Object.FindObjectOfType<_99_ReGamePool>();
		Near(new Vector3(1, 2, 3), e.transform.position);
		EngineHost.Run(0.6f);
		// REPLAY_N restarts the 1 s timer: the effect is still active 0.9 s later and gone by 1.1
		// s.
		e.SendMessage("REPLAY_N");
		EngineHost.Run(0.9f);
		Assert.True(e.gameObject.activeSelf);
		EngineHost.Run(0.2f);
		Assert.False(e.gameObject.activeSelf);
		pool.PL_T0703(Vector3.zero, Vector3.zero);
		Assert.Same(e, Object.FindObjectOfType<_99_ReGamePool>());
	}
}
