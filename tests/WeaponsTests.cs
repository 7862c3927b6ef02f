/*
 * Builds the sword and gun prefabs and a hero set up as in the floor scenes, then drives keys and
 * time through EngineHost. It checks velocities, HUD messages, spawned bullets, frames, sounds and
 * hits, plus the weapon shop panels. Weapons fills the static sword and gun fields that the
 * assertions compare against. Player saves the hero's stats to its ES2 file before its components
 * first run, and Hud records what the hero sends, in order. The constructor resets the engine, so
 * each test builds its own scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WeaponsTests
{
	public WeaponsTests() { EngineHost.Reset(); }

	// The HUD's side of the player's messages.
	public class Hud : MonoBehaviour
	{
		/// <summary>
		/// Kept in arrival order so tests can compare whole message sequences.
		/// </summary>
		public System.Collections.Generic.List<string> got = new System.Collections.Generic.List<string>();
		public void GetReWait(float f) { got.Add("ReWait " + f); }
		public void GetMagazineNumber(Vector2 v) { got.Add("Mag " + v.x + "/" + v.y); }
		public void GetGunName(string s) { got.Add("Gun " + s); }
	}

	/// <summary>
	/// Eight frames per direction, named letter plus index, so R0 to R7 for right; the strike test
	/// reads these names back.
	/// </summary>
	static Texture[] Frames(string n) { return Enumerable.Range(0, 8).Select(i => new Texture { name = n + i }).ToArray(); }
	static void Save<T>(ES2Settings s, T v, string tag) { ES2.Save<T>(v, "Protagonist.js?tag=" + tag, s); }

	// Resources "Weapon/TA_01" (sword) and "Weapon/TB_01" (gun with its detection range), the gun's bullet.
	static _04_sword sword; static _04_Gun gun;
	static void Weapons()
	{
		sword = ObjectPoolTests.Prefab<_04_sword>("TA_01", "Weapon/TA_01");
		sword.Money = 500; sword.Name = "TA_01"; sword.Speed = 0.05f; sword.Type = 2; sword.Sound = new AudioClip();
		// With WeaponTA_01_Str 2 and WeaponTA_01_Mag 1 saved by Player, the strike test expects a
		// hit of (20, 3), matching 10 + 5×2 and 2 + 1×1.
		sword.weaponDamage = new Vector4(10, 5, 3, 100); sword.Repel = new Vector4(2, 1, 3, 50);
		sword.RTexture = Frames("R"); sword.LTexture = Frames("L"); sword.UTexture = Frames("U"); sword.DTexture = Frames("D");
		gun = ObjectPoolTests.Prefab<_04_Gun>("TB_01", "Weapon/TB_01");
		gun.Money = 200; gun.Name = "TB_01"; gun.ReWait = 1; gun.Spacing = 0.1f; gun.Repel = 3; gun.Type = 1;
		// With both gun levels at 1, the hero shows Mag 3/3, matching 2 + 1×1, and a bullet hits
		// for (6, 3), matching 4 + 2×1 and Repel 3. The shop instead lists the base values 4 and
		// 2.
		gun.weaponDamage = new Vector4(4, 2, 3, 100); gun.MagazineNumber = new Vector4(2, 1, 3, 60);
		gun.Gun2_Fire = new AudioClip(); gun.Gun2_Replace = new AudioClip(); gun.Bullet = "MS9"; gun.BulletSpeed = 20;
		gun.transform.position = new Vector3(0.3f, 0, 0);
		var range = new GameObject("Range");
		range.transform.parent = gun.transform;
		range.AddComponent<BoxCollider>(); range.AddComponent<_04_DetectionRange>();
		ObjectPoolTests.Prefab<_04_Bullet3>("MS9");
	}

	// The hero as the floor scenes hold it, with the saved weapons and stats, the HUD and the pool.
	static GameObject Player(Vector3 at = default(Vector3))
	{
		Weapons();
		ObjectPoolTests.Pool();
		// Pooled prefabs the hero uses; T0702 ends up as its child, and a T0704 clone shows during
		// the reload.
		foreach (string n in new[] { "T0702", "T0704", "T0711" }) ObjectPoolTests.Prefab<MeshRenderer>(n);
		// Loaded by name for the hero's own strike frames; the strike test expects attackright3.
		for (int i = 1; i <= 8; i++) EngineHost.RegisterResource("attackright" + i, new Texture { name = "attackright" + i });
		new GameObject("NGUI").AddComponent<Hud>();
		var p = new GameObject("Player"); p.tag = "Player"; p.transform.position = at;
		p.AddComponent<Rigidbody>(); p.AddComponent<MeshRenderer>(); p.AddComponent<AudioSource>();
		var s = p.AddComponent<_00_EasySave>().settings;
		// Saved before the step so the hero's components read these values on their first run.
		Save(s, "TA_01", "Knife"); Save(s, "TB_01", "Gun"); Save(s, 5f, "Speed"); Save(s, 2f, "Rollnu");
		Save(s, 0.5f, "RollTime"); Save(s, 1f, "RollCoolingtime");
		Save(s, 2, "WeaponTA_01_Str"); Save(s, 1, "WeaponTA_01_Mag"); Save(s, 1, "WeaponTB_01_Str"); Save(s, 1, "WeaponTB_01_Mag");
		var a = p.AddComponent<playeranimation>(); var c = p.AddComponent<playercontrols>(); var w = p.AddComponent<playerweapons>();
		w.animScript = a; w.controlScript = c; c.weaponScript = w; c.animatorScript = a;
		EngineHost.Step();
		return p;
	}

	/// <summary>
	/// Holds a key for exactly one step.
	/// </summary>
	static void Press(string key) { EngineHost.KeyDown(key); EngineHost.Step(); EngineHost.KeyUp(key); }

	[Fact]
	public void PlayerEquipsFiresAndReloads()
	{
		var p = Player();
		var hud = GameObject.Find("NGUI").GetComponent<Hud>();
		Assert.Equal(new[] { "Mag 3/3", "Gun TB_01" }, hud.got);
		Assert.Equal(3, p.transform.childCount);	// T0702, the sword and the gun
		EngineHost.KeyDown("k");
		// 0.4 s at Spacing 0.1 fires the three rounds the magazine holds, taking it from 3/3 down
		// to 0/3. It then starts the reload, sending ReWait 1 and playing Gun2_Replace.
		EngineHost.Run(0.4f);
		var shots = Object.FindObjectsOfType<_04_Bullet3>();
		Assert.Equal(3, shots.Length);
		Assert.Equal(new[] { "Mag 3/3", "Gun TB_01", "Mag 2/3", "Mag 1/3", "Mag 0/3", "ReWait 1" }, hud.got);
		Assert.NotNull(Object.FindObjectsOfType<MeshRenderer>().FirstOrDefault(r => r.name == "T0704(Clone)"));
		Assert.Equal(new[] { gun.Gun2_Fire, gun.Gun2_Fire, gun.Gun2_Fire, gun.Gun2_Replace }, p.GetComponent<AudioSource>().played);
		// One more second covers ReWait 1, so the magazine is full again.
		EngineHost.Run(1f);
		Assert.Equal("Mag 3/3", hud.got.Last());
	}

	[Fact]
	public void KeysMoveRollAndStrikeSlows()
	{
		var rb = Player().GetComponent<Rigidbody>();
		EngineHost.KeyDown("d"); EngineHost.Step();
		Assert.Equal(new Vector3(5, 0, 0), rb.velocity);
		EngineHost.KeyDown("w"); EngineHost.Run(0.04f);
		// Both keys give the diagonal at speed 5: 5/√2 ≈ 3.54 on each axis.
		Assert.Equal(3.54f, rb.velocity.x, 2); Assert.Equal(3.54f, rb.velocity.z, 2);
		EngineHost.KeyUp("w"); EngineHost.Run(0.04f);
		Assert.Equal(new Vector3(5, 0, 0), rb.velocity);
		Press("space"); EngineHost.Step();
		// The roll multiplies speed by Rollnu 2, from 5 to 10, and RollTime 0.5 brings it back to
		// 5.
		Assert.Equal(new Vector3(10, 0, 0), rb.velocity);
		EngineHost.Run(0.5f);
		Assert.Equal(new Vector3(5, 0, 0), rb.velocity);
		// A strike stops the hero for five of the sword's frames.
		Press("j"); EngineHost.Step();
		Assert.Equal(Vector3.zero, rb.velocity);
		// Five frames at the sword's Speed 0.05 take 0.25 s, so 0.26 s passes the end of the
		// strike.
		EngineHost.Run(0.26f);
		Assert.Equal(new Vector3(5, 0, 0), rb.velocity);
		// A key let go during a knock-back stops the hero once it ends.
		rb.SendMessage("GetBackSprint"); EngineHost.KeyUp("d"); EngineHost.Run(0.6f);
		Assert.Equal(Vector3.zero, rb.velocity);
		// Turned left, then held down-left, the hero keeps facing left: the sword strikes there.
		EngineHost.KeyDown("a"); EngineHost.Step();
		EngineHost.KeyDown("s"); EngineHost.Run(0.1f); EngineHost.KeyUp("a"); EngineHost.KeyUp("s");
		Press("j");
		var at = rb.GetComponentInChildren<_04_sword>().transform.localPosition;
		Assert.Equal(new Vector2(1.375f, -0.313f), new Vector2(at.x, at.y));
	}

	[Fact]
	public void StrikeShowsTheSwordsFramesAndHurts()
	{
		var p = Player();
		Press("j");
		var s = p.GetComponentInChildren<_04_sword>();
		Assert.True(s.GetComponent<Collider>().enabled);
		Assert.Equal(new Vector3(-1.2f, 0.435f, 0), s.transform.localPosition); // facing right from the start
		Assert.Equal(new[] { sword.Sound }, p.GetComponent<AudioSource>().played);
		var enemy = ObjectPoolTests.Body(Vector3.zero);
		s.SendMessage("OnTriggerEnter", enemy);
		Assert.Equal(new Vector2(20, 3), enemy.GetComponent<ObjectPoolTests.Hit>().got[0]);
		// 0.12 s at 0.05 s a frame reaches the sword's frame R2 and the hero's attackright3.
		EngineHost.Run(0.12f);
		Assert.Equal("R2", s.GetComponent<Renderer>().material.mainTexture.name);
		Assert.Equal("attackright3", p.GetComponent<Renderer>().material.mainTexture.name);
		EngineHost.Run(0.2f);
		Assert.False(s.gameObject.activeSelf);
		Assert.False(s.GetComponent<Collider>().enabled);
		// The next strike plays the sheet's other half.
		Press("j"); EngineHost.Run(0.2f);
		Assert.Equal("R7", s.GetComponent<Renderer>().material.mainTexture.name);
		// A strike of another kind plays and ends too; held through the next strike, the
		// quick-recovery slot spends one potion.
		EngineHost.Run(0.2f); p.GetComponent<playeranimation>().strike(2); EngineHost.Run(0.4f);
		PlayerPrefs.SetFloat("slotSet", 4); PlayerPrefs.SetFloat("potion", 3);
		EngineHost.KeyDown("j"); EngineHost.Run(0.14f); EngineHost.KeyUp("j");
		Assert.Equal("R2", s.GetComponent<Renderer>().material.mainTexture.name);
		Assert.Equal(2f, PlayerPrefs.GetFloat("potion"));
	}

	[Fact]
	public void GunShootsTheEnemyItsRangeReported()
	{
		Player(new Vector3(10, 0, 0));
		// 0.12 s of firing puts the first shot out along the facing, +x, before any enemy is
		// reported.
		EngineHost.KeyDown("k"); EngineHost.Run(0.12f);
		var g = Object.FindObjectOfType<_04_Gun>();
		var range = g.transform.GetChild(0).gameObject;
		var enemy = ObjectPoolTests.Body(new Vector3(10, 0.5f, 6));
		range.SendMessage("OnTriggerEnter", enemy);
		// Reporting an enemy hides the range object, which comes back within 0.16 s.
		Assert.False(range.activeSelf);
		EngineHost.Run(0.16f);
		Assert.True(range.activeSelf);
		var shots = Object.FindObjectsOfType<_04_Bullet3>();
		Assert.Equal(2, shots.Length);
		Assert.True(shots[0].transform.position.x > 11);
		// The shot fired after the report heads toward the enemy at z 6 from x 10, so its x stays
		// at 10.
		Assert.True(shots[1].transform.position.z > 0.5f);
		Assert.Equal(10, shots[1].transform.position.x, 2);
		shots[1].SendMessage("OnTriggerEnter", enemy);
		Assert.Equal(new Vector2(6, 3), enemy.GetComponent<ObjectPoolTests.Hit>().got[0]);
		// Dead (MonsterAI turns its collider off) or back in the pool, the enemy is aimed at no more: the shot flies along the facing.
		enemy.enabled = false;
		EngineHost.Run(0.1f);
		var third = Object.FindObjectsOfType<_04_Bullet3>().Single(b => b != shots[0]);
		Assert.True(third.transform.position.x > 10.5f);
		Assert.Equal(0, third.transform.position.z, 2);
		// The enemy is reported once more and then put away as the pool would, so it must be
		// ignored again. The 1.1 s after letting go covers the reload of the magazine that the
		// three shots emptied.
		enemy.enabled = true; range.SendMessage("OnTriggerEnter", enemy); enemy.gameObject.SetActive(false);
		EngineHost.KeyUp("k"); EngineHost.Run(1.1f); EngineHost.KeyDown("k"); EngineHost.Run(0.05f);
		Assert.Equal(0, Object.FindObjectsOfType<_04_Bullet3>().Single(b => b != shots[0] && b != third).transform.position.z, 2);
	}

	// A shop panel with its NGUI widgets.
	static NGUIRestGun Shop(string panel, int money)
	{
		var go = new GameObject(panel);
		var s = go.AddComponent<_00_EasySave>().settings;
		Save(s, money, "Money"); Save(s, "TA_00", "Knife"); Save(s, "TB_00", "Gun");
		var shop = go.AddComponent<NGUIRestGun>();
		// Fills each public field that NGUIRestGun declares with a fresh GameObject, or with a new
		// object carrying a component of the field's type, so the panel has its widgets without a
		// scene.
		foreach (var f in typeof(NGUIRestGun).GetFields(System.Reflection.BindingFlags.DeclaredOnly | System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance))
			f.SetValue(shop, f.FieldType == typeof(GameObject) ? new GameObject(f.Name) : (object)new GameObject(f.Name).AddComponent(f.FieldType));
		return shop;
	}

	[Fact]
	public void ShopShowsBuysEquipsAndUpgradesWeapons()
	{
		Weapons();
		// The panel names pick the weapon kind: after one step, the knife panel hides itself and
		// the gun panel shows TB_01.
		var knife = Shop("NG_Weapon_Knife", 1000); var shop = Shop("NG_Weapon_Gun", 1000);
		EngineHost.Step();
		Assert.False(knife.gameObject.activeSelf);
		Assert.Equal(new[] { "TB_01", "k_GSingleShot" }, new[] { shop.name.key, shop.Type.key });
		// Gun stats as set in Weapons: ReWait, Spacing, Repel, weaponDamage.x, MagazineNumber.x
		// and Money, then weaponDamage.w and MagazineNumber.w.
		Assert.Equal(new[] { "1", "0.1", "3", "4", "2", "200", "100", "60" }, new[] { shop.ReloadSpeed, shop.ShootingSpeed, shop.Repel, shop.ATK,
			shop.Capacity, shop.BuyMoneyText, shop.ATKStrText, shop.CapacityStrText }.Select(l => l.text));
		Assert.True(shop.BuyTarget.activeSelf);
		shop.GetbuyGoods();
		// Buying TB_01 for 200 leaves 1000 − 200 = 800 and swaps the buy button for the equip one.
		Assert.Equal("800", shop.Moneytarget.text);
		Assert.False(shop.BuyTarget.activeSelf);
		Assert.True(shop.EquTarget.activeSelf);
		shop.GetSelectProps();
		Assert.False(shop.EquTarget.activeSelf);
		for (int i = 0; i < 3; i++) shop.GetStrengtheningMessage(new GameObject("NG_UPMoney1"));
		// Three ATK upgrades take ATK from 4 to 10 and money from 800 to 410, after which the ATK
		// upgrade row is hidden.
		Assert.Equal(new[] { "410", "10" }, new[] { shop.Moneytarget.text, shop.ATK.text });
		Assert.False(shop.ATKStr.activeSelf);
		shop.GetStrengtheningMessage(new GameObject("NG_UPMoney2"));
		// A capacity upgrade at the shown price of 60 leaves 410 − 60 = 350, raises capacity from
		// 2 to 3 and shows the next price, 78.
		Assert.Equal(new[] { "350", "3", "78" }, new[] { shop.Moneytarget.text, shop.Capacity.text, shop.CapacityStrText.text });
		// The knife panel shows the sword's stats; the capacity row is its knockback.
		knife.gameObject.SetActive(true);
		knife.GetInformation(new GameObject("TA_01"));
		Assert.Equal(new[] { "TA_01", "k_GHeavy" }, new[] { knife.name.key, knife.Type.key });
		// The knife panel shows the sword's stats: ATK 10 from weaponDamage.x, Capacity 2 from
		// Repel.x, and the price 500.
		Assert.Equal(new[] { "0.3", "10", "2", "500" }, new[] { knife.ShootingSpeed, knife.ATK, knife.Capacity, knife.BuyMoneyText }.Select(l => l.text));
		Assert.Equal(Color.red, knife.BuyMoneyText.color);
		knife.GetActive();
		Assert.False(knife.gameObject.activeSelf);
	}
}
