/*
 * Drives one floor (C01) through EngineHost from the new-game save. The constructor registers the
 * prefabs that the floor's scripts load by name. Floor, Zone and Player then build the HUD, the
 * enemy controller, the pool, the camera light, the spawn zones and the player. Tests step the
 * engine and check HUD text, ES2 counters under "Protagonist.js" and the loaded level name.
 * NewGame must run before any Prefab call, because Prefab parents to the holder that NewGame
 * creates.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// A floor (C01) built as the scene holds it: the HUD on NGUI, Enemy, a pool, spawn zones,
// the camera and the player with its scripts.
public class FloorPlayTests
{
	/// <summary>
	/// Inactive parent for the registered prefabs; each NewGame replaces it, so no test reuses an
	/// earlier test's prefabs.
	/// </summary>
	static GameObject hold;
	/// <summary>
	/// Set by Floor; tests read its labels and sliders after stepping.
	/// </summary>
	NGUIExplorer hud;
	/// <summary>
	/// The camera's HealthLight, set by Floor; Alpha reads its first effect object, so Alpha only
	/// works once the overlay has been built.
	/// </summary>
	HealthLight light;

	// The new-game save, written by the game's own DefaultSaveInitializer (which then loads B01).
	internal static void NewGame(string scene)
	{
		// Reset comes first, so the boot object and its save are the only state when the next Step
		// starts the initializer.
		EngineHost.Reset();
		var boot = new GameObject("NewGame");
		boot.AddComponent<_00_EasySave>();
		boot.AddComponent<DefaultSaveInitializer>();
		EngineHost.Step();
		// Set after the step so that the scene under test, not the one the initializer loaded, is
		// current; later tests see a return to the menu as this name changing to B01.
		Application.loadedLevelName = scene;
		hold = new GameObject("prefabs");
		hold.SetActive(false);
	}

	public FloorPlayTests()
	{
		NewGame("C01");
		// These prefabs carry no components; the tests only check how many clones of some of them
		// appear.
		foreach (var n in new[] { "T0702", "T0703", "T0711", "Supply", "Heart", "Boom" }) Prefab(n);
		EngineHost.RegisterResource("GI0028", new Texture2D(20, 4));
		EngineHost.RegisterResource("GI0029", new Texture2D(20, 4));
		// The "gem" tag lets the currency test pick out spawned money and feed it to the player's
		// trigger.
		Prefab("Money", typeof(BoxCollider)).tag = "gem";
		var t = Prefab("T0707");
		foreach (var n in new[] { "Bon_1", "Bon_2", "Bon_3", "Bon_4", "T0904" }) Obj(n, typeof(MeshRenderer)).transform.parent = t.transform;
		// The monster prefab: HPMAX 100 and Attack 10 are base values that the floor level scales,
		// so at level 30 the monster test expects HP 500 and attack 16.
		var m = Prefab("M001", typeof(MeshRenderer), typeof(Rigidbody), typeof(AudioSource), typeof(BoxCollider));
		var ai = m.AddComponent<MonsterAI>();
		ai.Name = "M001"; ai.HPMAX = 100; ai.Attack = 10; ai.Speed = 50; ai.AttackTime = 1; ai.AttackDistance = 4; ai.Money_NU = 100; ai.MoneyMax = new Vector2(1, 1);
		// Each frame array holds two distinct textures, so Assert.Same can tell frame 0 from frame
		// 1.
		ai.WalkTexture = Tex(2); ai.ClimbsTexture = Tex(2); ai.AttackTexture = Tex(2); ai.DeathTexture = Tex(2);
		// Found by this name in the monster test, which waits for the monster to switch it on.
		Obj("AttackCollider", typeof(BoxCollider), typeof(AttackCollider)).transform.parent = m.transform;
	}

	/// <summary>
	/// Uses the same path-with-tag keys and null settings that the game scripts read, so a test can
	/// seed or inspect one value.
	/// </summary>
	internal static void Save(object v, string tag) { ES2.Save(v, "Protagonist.js?tag=" + tag, null); }
	internal static T Load<T>(string tag) { return ES2.Load<T>("Protagonist.js?tag=" + tag, null); }
	internal static GameObject Obj(string name, params System.Type[] comps)
	{
		var g = new GameObject(name);
		foreach (var c in comps) g.AddComponent(c);
		return g;
	}
	/// <summary>
	/// Builds a fresh object holding one component; used for the HUD's labels, sliders and sprite.
	/// </summary>
	internal static T C<T>(string name) where T : Component { return new GameObject(name).AddComponent<T>(); }
	static Texture[] Tex(int n) { return Enumerable.Range(0, n).Select(i => new Texture()).ToArray(); }
	// A prefab: a resource under an inactive holder, so it never runs and its clones come out active.
	internal static GameObject Prefab(string name, params System.Type[] comps)
	{
		var g = Obj(name, comps);
		g.transform.parent = hold.transform;
		EngineHost.RegisterResource(name, g);
		return g;
	}

	/// <summary>
	/// Builds the objects that the floor scripts look up by name; monsters is how many M001 a zone
	/// spawns at full frame rate, and the HUD test sees 2 of 4 spawned under 30 FPS.
	/// </summary>
	EnemyAI Floor(int monsters)
	{
		Obj("GamePool", typeof(GamePool));
		Obj("PlaySound", typeof(AudioSource));
		hud = Obj("NGUI", typeof(_00_EasySave), typeof(AudioSource)).AddComponent<NGUIExplorer>();
		hud.NG_Label = C<UILabel>("Floor"); hud.FPS_Label = C<UILabel>("FPS"); hud.NG_MagazineN = C<UILabel>("Mag");
		hud.Money = C<UILabel>("Money"); hud.Money.gameObject.AddComponent<TweenScale>();
		hud.NG_Gun = C<UISlider>("NG_Gun"); hud.NG_Magazine = C<UISlider>("NG_Magazine"); hud.GunTextures = C<UISprite>("Gun");
		// The HUD holds the enemy controller, which knows only the M001 monster.
		var ai = hud.SetEnemyAI = Obj("Enemy", typeof(_00_EasySave)).AddComponent<EnemyAI>();
		ai.MonsterName = new[] { "M001" };
		ai.MonsterNumber = monsters;
		light = Obj("Main Camera", typeof(Camera)).AddComponent<HealthLight>();
		return ai;
	}

	/// <summary>
	/// Only the first three Bone children are placed, at (x,0,0), (x+4,0,0) and (x,0,4); the
	/// monster test expects spawns with x from x to x+4 and z from 0 to 4.
	/// </summary>
	static GameObject Zone(float x)
	{
		var z = Obj("Zone", typeof(BoxCollider), typeof(_02_GenMonster));
		for (int i = 1; i <= 4; i++) Obj("Bone00" + i).transform.parent = z.transform;
		z.transform.GetChild(0).position = new Vector3(x, 0, 0);
		z.transform.GetChild(1).position = new Vector3(x + 4, 0, 0);
		z.transform.GetChild(2).position = new Vector3(x, 0, 4);
		return z;
	}

	static GameObject Player()
	{
		var p = Obj("Player", typeof(_00_EasySave), typeof(Rigidbody), typeof(AudioSource), typeof(BoxCollider), typeof(MeshRenderer),
			typeof(playeranimation), typeof(playercontrols), typeof(playercurrency), typeof(playerhp));
		p.tag = "Player";
		// With zones at x 10 or more, monsters spawn on the player's +x side, so walking toward
		// the player lowers x.
		p.transform.position = new Vector3(2, 0, 2);
		return p;
	}

	/// <summary>
	/// Calls the zone's trigger by message, as a physics contact would.
	/// </summary>
	static void Enter(GameObject zone, GameObject p) { zone.SendMessage("OnTriggerEnter", p.GetComponent<Collider>()); }
	static MonsterAI[] Monsters() { return Object.FindObjectsOfType<MonsterAI>(); }
	static int Count(string name) { return Object.FindObjectsOfType<GameObject>().Count(g => g.name == name); }
	/// <summary>
	/// The tests read this tint alpha as the fraction of HP lost; for example, 35 of 140 gives
	/// 0.25.
	/// </summary>
	float Alpha() { return light.effectObjects[0].GetComponent<Renderer>().material.GetColor("_TintColor").a; }
	/// <summary>
	/// 99999 exceeds any HP these tests give a monster, so one call kills.
	/// </summary>
	static void Kill(MonsterAI m) { m.takeDamage(new Vector2(99999, 0)); }

	[Fact]
	public void EnemyAI_EndsTheFloorWhenEveryZoneSpawnedAndWasCleared()
	{
		// Floor 4 with best 4: clearing the first zone alone must leave both values unchanged.
		Save(4, "HighestLadder"); Save(4, "HighestLadderMAX");
		Floor(2); var z1 = Zone(0); var z2 = Zone(20); var p = Player();
		EngineHost.Step();
		Assert.Equal("4", hud.NG_Label.text);
		// A second entry into the same zone spawns nothing more, so the count stays 2.
		Enter(z1, p); Enter(z1, p);
		Assert.Equal(2, Monsters().Length);
		EngineHost.Run(0.2f);
		foreach (var m in Monsters()) Kill(m);
		Assert.Equal(2, Load<int>("AllKill"));
		Assert.Equal(4, Load<int>("HighestLadder"));
		Enter(z2, p);
		EngineHost.Run(0.2f);
		foreach (var m in Monsters()) Kill(m);
		Assert.Equal(4, Load<int>("AllKill"));
		// Only after both zones have spawned and been cleared does the floor end: ladder and
		// maximum go from 4 to 5, and the best kill count becomes this run's 4.
		Assert.Equal(5, Load<int>("HighestLadder"));
		Assert.Equal(5, Load<int>("HighestLadderMAX"));
		Assert.Equal(4, Load<int>("Highestkill"));
		// The return to the menu is checked 1.3 s after the last kill.
		EngineHost.Run(1.3f);
		Assert.Equal("B01", Application.loadedLevelName);
	}

	[Fact]
	public void EnemyAI_ALowerFloorKeepsTheMaximumAndTheBestKillCount()
	{
		// Floor 2 is below the stored maximum of 7, and one kill is below the best of 9.
		Save(2, "HighestLadder"); Save(7, "HighestLadderMAX"); Save(9, "Highestkill");
		Floor(1); var z = Zone(0); var p = Player();
		EngineHost.Step();
		Enter(z, p);
		EngineHost.Run(0.2f);
		Kill(Monsters()[0]);
		// The current floor still advances by one, from 2 to 3.
		Assert.Equal(3, Load<int>("HighestLadder"));
		Assert.Equal(7, Load<int>("HighestLadderMAX"));
		Assert.Equal(9, Load<int>("Highestkill"));
	}

	[Fact]
	public void HUD_ShowsFPSFloorRollReloadMagazineAndPauses()
	{
		Save(7, "HighestLadder");
		Floor(4); var z = Zone(10); var p = Player();
		// Twelve steps of 0.05 s run at 20 FPS, so the FPS label is filled and the rate is under
		// 30 when the zone is entered.
		for (int i = 0; i < 12; i++) EngineHost.Step(0.05f);
		Assert.StartsWith("FPS:", hud.FPS_Label.text);
		Assert.Equal("7", hud.NG_Label.text);
		Enter(z, p);
		Assert.Equal(2, Monsters().Length); // under 30 FPS a zone spawns half
		var roll = C<UISlider>("NG_Roll");
		hud.GetRoll(roll);
		// A 2 s reload and 3 of 6 rounds; after 1 s of 0.05 s steps the reload bar is half full,
		// at 1 of 2 s.
		hud.SendMessage("GetReWait", 2f);
		hud.SendMessage("GetMagazineNumber", new Vector2(3, 6));
		EngineHost.Run(1f, 0.05f);
		Assert.Equal(1 / 3f, roll.value, 1);
		Assert.Equal(0.5f, hud.NG_Gun.value, 1);
		Assert.Equal("3/6", hud.NG_MagazineN.text);
		// FindTime toggles the pause: the monster holds still for a second, then moves again after
		// the second call.
		hud.FindTime();
		var m = Monsters()[0].transform;
		var at = m.position;
		EngineHost.Run(1f);
		Assert.Equal(at, m.position);
		hud.FindTime();
		EngineHost.Run(1f);
		Assert.NotEqual(at, m.position);
	}

	[Fact]
	public void PlayerCurrency_CountsNearGemsAndSettlesIntoTheSave()
	{
		Floor(1); var p = Player();
		var cur = p.GetComponent<playercurrency>();
		cur.gemSound = new AudioClip();
		EngineHost.Step();
		var pool = Object.FindObjectOfType<GamePool>();
		// One drop lies 1 unit from the player at (2,0,2) and one far off at x 30; both reach the
		// trigger, but only the near one counts, is removed and plays the gem sound once.
		pool.PL_Money(new Vector3(3, 0, 2), Vector3.zero);
		pool.PL_Money(new Vector3(30, 0, 2), Vector3.zero);
		foreach (var g in Object.FindObjectsOfType<BoxCollider>().Where(c => c.tag == "gem").ToList()) cur.SendMessage("OnTriggerEnter", g);
		Assert.Equal("1", hud.Money.text);
		Assert.Equal(1, Count("Money(Clone)"));
		Assert.Single(p.GetComponent<AudioSource>().played);
		// Settling adds the floor's 1 to the new-game 100 in the save, giving 101.
		cur.SetSettlement(1);
		Assert.Equal(101, Load<int>("Money"));
		// The load of B01 comes between 1.1 s and 1.3 s after settling.
		EngineHost.Run(1.1f);
		Assert.Equal("C01", Application.loadedLevelName);
		EngineHost.Run(0.2f);
		Assert.Equal("B01", Application.loadedLevelName);
	}

	[Fact]
	public void PlayerHP_HurtsLightsKnocksBackAndDiesOnce()
	{
		Floor(1); var p = Player();
		var atk = Obj("AttackCollider").AddComponent<AttackCollider>();
		var rb = p.GetComponent<Rigidbody>();
		// Right is held from the first Step; after the hit, the player's x velocity goes negative.
		EngineHost.KeyDown("right");
		EngineHost.Step();
		// GetAttack alone switches the collider object off, so it is switched back on before each
		// trigger check.
		atk.GetAttack(35);
		Assert.False(atk.gameObject.activeSelf);
		atk.gameObject.SetActive(true);
		// A wall's collider does nothing; the player's collider takes damage and closes the attack
		// collider.
		atk.OnTriggerEnter(Obj("Wall", typeof(BoxCollider)).GetComponent<Collider>());
		atk.OnTriggerEnter(p.GetComponent<Collider>());
		Assert.False(atk.gameObject.activeSelf);
		// 35 of the player's 140 HP lost gives alpha 0.25.
		Assert.Equal(0.25f, Alpha(), 3);
		EngineHost.Step();
		Assert.True(rb.velocity.x < 0);
		// DoNotClose keeps the collider active across hits: four more hits of 35 bring the total
		// to 175, past 140, so alpha caps at 1 and the death effect T0711 appears once.
		atk.DoNotClose();
		atk.gameObject.SetActive(true);
		for (int i = 0; i < 4; i++) atk.OnTriggerEnter(p.GetComponent<Collider>());
		Assert.True(atk.gameObject.activeSelf);
		Assert.Equal(1f, Alpha(), 3);
		Assert.Equal(1, Count("T0711(Clone)"));
		// After death the body comes to rest, and the menu loads between 1 s and 1.3 s later.
		EngineHost.Run(1f);
		Assert.Equal(Vector3.zero, rb.velocity);
		Assert.Equal("C01", Application.loadedLevelName);
		EngineHost.Run(0.3f);
		Assert.Equal("B01", Application.loadedLevelName);
	}

	[Fact]
	public void MonsterAI_SpawnsInTheZoneAtTheFloorLevelWalksAttacksAndDies()
	{
		Save(30, "HighestLadder");
		Floor(1); var z = Zone(10); var p = Player(); Zone(40);
		EngineHost.Step();
		// A collider that is not the player's enters the zone and spawns nothing.
		z.SendMessage("OnTriggerEnter", Obj("Wall", typeof(BoxCollider)).GetComponent<Collider>());
		Assert.Empty(Monsters());
		Enter(z, p);
		var m = Monsters().Single();
		// The spawn lies in the box of the zone's placed bones: x from 10 to 14, z from 0 to 4.
		Assert.InRange(m.transform.position.x, 10, 14);
		Assert.InRange(m.transform.position.z, 0, 4);
		var x = m.transform.position.x;
		EngineHost.Run(1f);
		Assert.True(m.transform.position.x < x);
		var atk = m.transform.Find("AttackCollider").gameObject;
		// Steps up to 300 frames, until the monster enables its AttackCollider child.
		for (int i = 0; i < 300 && !atk.activeSelf; i++) EngineHost.Step();
		atk.SendMessage("OnTriggerEnter", p.GetComponent<Collider>());
		Assert.Equal(16 / 140f, Alpha(), 3); // attack 10 + 60% at level 30
		m.takeDamage(new Vector2(499, 0)); // HP 100 + 400% at level 30
		m.takeDamage(new Vector2(1, 0)); // within 0.1 s: ignored
		Assert.Equal(0, Load<int>("AllKill"));
		// After 0.2 s, the next 1 point takes the last of the 500 HP: one kill is saved and at
		// least one money drop appears.
		EngineHost.Run(0.2f);
		m.takeDamage(new Vector2(1, 0));
		Assert.Equal(1, Load<int>("AllKill"));
		Assert.True(Count("Money(Clone)") >= 1);
		EngineHost.Run(0.3f); // killed in the pause after its attack, it plays its death once
		Assert.Same(m.DeathTexture[1], m.GetComponent<Renderer>().material.mainTexture);
		// Ten seconds after death the monster is inactive.
		EngineHost.Run(10f);
		Assert.False(m.gameObject.activeSelf);
		// Back from the pool on a higher floor, its melee hits with that floor's attack.
		z.SendMessage("GetLevelLevel", 60); z.SendMessage("GetStudentsblame", "M001");
		// The zone reuses the inactive M001 rather than making a new one.
		Assert.Same(m, Monsters().Single());
		for (int i = 0; i < 300 && !atk.activeSelf; i++) EngineHost.Step();
		atk.SendMessage("OnTriggerEnter", p.GetComponent<Collider>());
		// The alpha adds this hit to the earlier 16: (16 + 19.5) / 140.
		Assert.Equal((16 + 19.5f) / 140f, Alpha(), 3); // attack 10 + 95% at level 60
	}

	[Fact]
	public void BatEnemy_ChasesWhenNearHurtsOnTouchAndDropsAtZero()
	{
		Floor(1); var p = Player();
		// A bat with four frames, 20 HP and speed 1, holding the Heart and Boom prefabs.
		GameObject Bat(float x)
		{
			var b = Obj("Bat", typeof(MeshRenderer), typeof(Rigidbody), typeof(AudioSource), typeof(BoxCollider));
			var e = b.AddComponent<BatEnemy>();
			e.AnimationFrames = Tex(4); e.HPMAX = 20; e.Speed = 1;
			e.heart = (GameObject)Resources.Load("Heart"); e.explosion = (GameObject)Resources.Load("Boom");
			b.transform.position = new Vector3(x, 0, 2);
			return b;
		}
		// The bat at x 10, 8 units from the player, chases; the one at x 30 stays still.
		var near = Bat(10); var far = Bat(30);
		EngineHost.Run(0.2f);
		Assert.True(near.GetComponent<Rigidbody>().velocity.x < 0);
		Assert.Equal(Vector3.zero, far.GetComponent<Rigidbody>().velocity);
		// Touch damage: 10 of 140 HP.
		near.SendMessage("OnCollisionEnter", new Collision(p));
		Assert.Equal(10 / 140f, Alpha(), 3);
		// 20 damage equals HPMAX, so the bat is destroyed by the next Step, and Unity's bool check
		// on a destroyed object is false.
		near.GetComponent<BatEnemy>().takeDamage(new Vector2(20, 0));
		EngineHost.Step();
		Assert.False(near);
		Assert.Equal(1, Count("Boom(Clone)"));
		// It drops exactly one of heart or money.
		Assert.Equal(1, Count("Heart(Clone)") + Count("Money(Clone)"));
	}

	[Fact]
	public void HealthLight_BuildsTheOverlayOnlyWhenZoomedInAndFadesWithHP()
	{
		Floor(1);
		var cam = light.GetComponent<Camera>();
		// At zoom 10 no overlay is built; at 8.2 one is.
		cam.orthographicSize = 10;
		light.d01_Color = new Color(1, 0, 0, 0);
		EngineHost.Step();
		// An HP value sent before the overlay exists leaves effectObjects null.
		light.GetHPLight(0.5f);
		Assert.Null(light.effectObjects);
		cam.orthographicSize = 8.2f;
		EngineHost.Step();
		// The sixth piece is parented under the camera.
		Assert.Equal(light.transform, light.effectObjects[5].transform.parent);
		Assert.Equal(0f, Alpha());
		// The alpha is 1 minus the HP fraction, so 0.25 gives 0.75.
		light.GetHPLight(0.25f);
		Assert.Equal(0.75f, Alpha(), 3);
	}
}
