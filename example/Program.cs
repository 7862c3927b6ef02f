// The example host: does what the Unity player would do for these scripts and no more. It builds each
// scene's objects as the scene would hold them, steps frames, delivers trigger contacts (the engine
// stand-in detects none) and prints the log and each scene change.
using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Runs one pass from boot to menu to floor and back by pressing keys and moving objects between
/// frames, then reads what the run saved.
/// </summary>
public static class Program
{
	/// <summary>
	/// This is the inactive holder that Prefab parents every prefab under, so it must exist and be
	/// deactivated before Prefabs runs.
	/// </summary>
	static GameObject prefabs;

	public static void Main()
	{
		EngineHost.Reset();
		// Build is hooked before the first scene load, so every scene the run enters gets its
		// objects, including B01 once the loader opens it.
		EngineHost.SceneLoaded = Build;
		// Prefabs live under an inactive holder that every scene keeps: they never run, their clones do.
		prefabs = new GameObject("prefabs");
		prefabs.SetActive(false);
		Object.DontDestroyOnLoad(prefabs);
		Prefabs();
		// The online server's settings item class, which the login reads.
		ArcaletServer.SetItemClass("YOUR-SERVER-SETTINGS-GUID", "OnlineCheck", "true", "Announcement", "2.4", "Full-Advertising", "7");
		// The boot scene: one object with the save settings and the loader.
		var boot = new GameObject("Loader");
		boot.AddComponent<_00_EasySave>();
		// _00_EasySave is added first, so it is already on the object when loader's Awake runs.
		boot.AddComponent<loader>();
		// This steps at most about 250 frames (5 s at 0.02 s each) and stops as soon as B01 is the
		// loaded level.
		RunUntil("B01", 5);
		// The menu: open the level list and click the first level.
		EngineHost.Run(0.5f);
		var menu = Object.FindObjectOfType<NGUIAllRest>();
		menu.NG_Level.SetActive(true);
		Transform item = menu.CreateTarget.transform.GetChild(0);
		Console.WriteLine("[example] levels listed: " + menu.CreateTarget.transform.childCount + ", clicking " + item.GetComponent<LevelItem>().LevelNumber);
		// LevelItem.OnClick passes the click through its TaskButton, which LevelItem set to send
		// GOtoLevel with the item's number.
		item.SendMessage("OnClick");
		RunUntil("C01", 1);
		// The floor: walk into the zone, face the monster and strike until it is gone.
		EngineHost.Step();
		var player = GameObject.Find("Player");
		EngineHost.KeyDown("d");
		// d stays held until the first MonsterAI exists, which happens once the zone spawns, or
		// for 200 frames if none appears.
		for (int i = 0; i < 200 && Object.FindObjectsOfType<MonsterAI>().Length == 0; i++) Frame();
		EngineHost.KeyUp("d");
		Console.WriteLine("[example] monsters on the floor: " + Object.FindObjectsOfType<MonsterAI>().Length);
		bool killed = false;
		for (int i = 0; i < 1500 && Application.loadedLevelName == "C01"; i++)
		{
			// Only a monster whose collider is enabled counts as alive here; magicShot uses the
			// same test for its target.
			var monster = Object.FindObjectsOfType<MonsterAI>().FirstOrDefault(m => m.GetComponent<Collider>().enabled);
			// An x gap of 1.5 is half the sword trigger's width of 3, so Frame's overlap test
			// holds for a sword centred on the player.
			if (monster != null) monster.transform.position = player.transform.position + new Vector3(1.5f, 0, 0);
			else if (!killed) { killed = true; Console.WriteLine("[example] the monster is killed at " + Time.time.ToString("F2") + " s"); }
			// j goes down on frames 0, 25, 50… and up two frames later (2, 27, 52…), so each
			// strike is a fresh press.
			if (i % 25 == 0) EngineHost.KeyDown("j"); else if (i % 25 == 2) EngineHost.KeyUp("j");
			Frame();
		}
		// A last tenth of a second lets the level change that follows the floor's end finish
		// before the level and save are read.
		EngineHost.Run(0.1f);
		Console.WriteLine("[example] back in " + Application.loadedLevelName + ", money " + ES2.Load<int>("Protagonist.js?tag=Money", null)
			+ ", kills " + ES2.Load<int>("Protagonist.js?tag=AllKill", null) + ", floor " + ES2.Load<int>("Protagonist.js?tag=HighestLadder", null));
	}

	static void RunUntil(string level, float seconds)
	{
		// The time counts 0.02 per step, whatever the engine's own frame length is.
		for (float t = 0; t < seconds && Application.loadedLevelName != level; t += 0.02f) EngineHost.Step();
	}

	/// <summary>A frame, then the contacts: an active trigger that starts to touch another collider hears OnTriggerEnter.</summary>
	static System.Collections.Generic.HashSet<(Collider, Collider)> touching = new System.Collections.Generic.HashSet<(Collider, Collider)>();
	/// <summary>
	/// Pairs seen last frame are kept in touching, and only new pairs fire, so a lasting contact
	/// hears OnTriggerEnter once until it breaks.
	/// </summary>
	static void Frame()
	{
		EngineHost.Step();
		var now = new System.Collections.Generic.HashSet<(Collider, Collider)>();
		// Disabled colliders drop out, so a hidden sword or a dead monster neither hits nor is
		// hit, and a pair that parts and meets again fires again.
		var colliders = Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToList();
		foreach (Collider a in colliders.Where(c => c.isTrigger))
			foreach (Collider b in colliders.Where(b => b != a && b.transform.root != a.transform.root))
			{
				Vector3 d = a.bounds.center - b.bounds.center, s = (a.bounds.size + b.bounds.size) * 0.5f;
				// Only x and z are compared, because the camera looks straight down. For example,
				// the sword (3) and Money (1) give s.x = 2, so they touch while |dx| ≤ 2.
				if (Mathf.Abs(d.x) <= s.x && Mathf.Abs(d.z) <= s.z) now.Add((a, b));
			}
		foreach (var (a, b) in now)
			if (!touching.Contains((a, b)) && a && b && a.enabled)
			{
				// Both sides hear it, as in Unity.
				a.SendMessage("OnTriggerEnter", b, SendMessageOptions.DontRequireReceiver);
				// b is checked again because a's handler may have destroyed it.
				if (b) b.SendMessage("OnTriggerEnter", a, SendMessageOptions.DontRequireReceiver);
			}
		touching = now;
	}

	static T Add<T>(string name, Transform parent = null) where T : Component
	{
		var g = new GameObject(name);
		if (parent != null) g.transform.parent = parent;
		return g.AddComponent<T>();
	}
	/// <summary>
	/// Prefabs sit under the inactive holder, so their scripts never run, and each is registered
	/// under its name for Resources loads.
	/// </summary>
	static GameObject Prefab(string name, params Type[] components)
	{
		var g = new GameObject(name);
		foreach (Type t in components) g.AddComponent(t);
		g.transform.parent = prefabs.transform;
		EngineHost.RegisterResource(name, g);
		return g;
	}
	/// <summary>
	/// This makes n textures named name1…nameN; for example, Frames("sword", 8) gives sword1…sword8
	/// at indices 0 to 7.
	/// </summary>
	static Texture[] Frames(string name, int n) { return Enumerable.Range(1, n).Select(i => new Texture { name = name + i }).ToArray(); }
	static BoxCollider Trigger(GameObject g, float size)
	{
		var c = g.AddComponent<BoxCollider>();
		c.isTrigger = true;
		// The box is 1 high; Frame ignores y anyway.
		c.size = new Vector3(size, 1, size);
		return c;
	}

	/// <summary>The Resources the scenes load: menu items, weapons, a monster, effects and drops.</summary>
	static void Prefabs()
	{
		var level = Prefab("Level_", typeof(LevelItem), typeof(TaskButton));
		// The label is a child because GetLevelNumber finds it with GetComponentInChildren.
		Add<UILabel>("Label", level.transform);
		for (int j = 1; j < 5; j++) Prefab("PlayersTask_" + j);
		foreach (string n in new[] { "T0702", "T0703", "T0704", "T0711", "Supply" }) Prefab(n, typeof(MeshRenderer));
		Trigger(Prefab("Money"), 1).gameObject.tag = "gem";
		var overlay = Prefab("T0707");
		foreach (string n in new[] { "Bon_1", "Bon_2", "Bon_3", "Bon_4", "T0904" }) Add<MeshRenderer>(n, overlay.transform);
		var sword = Prefab("Weapon/TA_01", typeof(MeshRenderer)).AddComponent<_04_sword>();
		// Renaming after registration keeps the resource key "Weapon/TA_01". Name builds the save
		// keys, for example WeaponTA_01_Str.
		sword.name = "TA_01"; sword.Name = "TA_01"; sword.Speed = 0.05f; sword.Sound = new AudioClip { name = "swing" };
		// Damage is 40 plus 5 per Str level, so level 2 gives 50; knockback is 1 plus 0.5 per Mag
		// level.
		sword.weaponDamage = new Vector4(40, 5, 10, 100); sword.Repel = new Vector4(1, 0.5f, 10, 100);
		sword.RTexture = sword.LTexture = sword.UTexture = sword.DTexture = Frames("sword", 8);
		// The sword's trigger stays off until a strike, and WeaponAnimationEnd turns it off again.
		Trigger(sword.gameObject, 3).enabled = false;
		var gun = Prefab("Weapon/TB_01", typeof(MeshRenderer)).AddComponent<_04_Gun>();
		// Bullet names the pool prefab made below as MS01.
		gun.name = "TB_01"; gun.Name = "TB_01"; gun.ReWait = 1; gun.Spacing = 0.3f; gun.Repel = 1; gun.Bullet = "MS01"; gun.BulletSpeed = 20;
		gun.weaponDamage = new Vector4(5, 1, 10, 100); gun.MagazineNumber = new Vector4(6, 1, 10, 100);
		// The gun's Awake finds this child range and hands it the gun.
		Trigger(Add<_04_DetectionRange>("Range", gun.transform).gameObject, 12);
		Trigger(Prefab("MS01", typeof(MeshRenderer), typeof(PoolRecycledBullet)), 0.5f);
		var m = Prefab("M001", typeof(MeshRenderer), typeof(Rigidbody), typeof(AudioSource), typeof(BoxCollider));
		// The sword only hurts colliders tagged enemy.
		m.tag = "enemy";
		var ai = m.AddComponent<MonsterAI>();
		ai.Name = "M001"; ai.HPMAX = 60; ai.Attack = 5; ai.Speed = 50; ai.AttackTime = 1; ai.AttackDistance = 2; ai.Money_NU = 100; ai.MoneyMax = new Vector2(2, 3);
		ai.WalkTexture = Frames("walk", 4); ai.ClimbsTexture = Frames("climb", 4); ai.AttackTexture = Frames("attack", 4); ai.DeathTexture = Frames("death", 4);
		Trigger(Add<AttackCollider>("AttackCollider", m.transform).gameObject, 1);
	}

	/// <summary>Builds a scene's objects, as the scene file would hold them.</summary>
	static void Build(string level)
	{
		if (level == "A01")
		{
			// The new-game scene: writes the starting save, then opens B01.
			var init = new GameObject("NewGame");
			init.AddComponent<_00_EasySave>();
			init.AddComponent<DefaultSaveInitializer>();
		}
		if (level == "B01")
		{
			// The object is made only on the first visit; it lives on across loads, so later B01
			// loads would otherwise add a second one.
			if (GameObject.Find("permanentobjects") == null)
			{
				var permanent = new GameObject("permanentobjects");
				permanent.AddComponent<_00_EasySave>();
				permanent.AddComponent<PersistentObject>();
				permanent.AddComponent<AdService>();
				permanent.AddComponent<Sample_GetAccount>();
			}
			Add<AudioSource>("PlaySound");
			var ngui = new GameObject("NGUI");
			ngui.AddComponent<_00_EasySave>(); ngui.AddComponent<AudioSource>();
			var menu = ngui.AddComponent<NGUIAllRest>();
			menu.CoSound = Add<UISlider>("CoSound"); menu.Kill = Add<UILabel>("Kill"); menu.Moneytarget = Add<UILabel>("Money");
			menu.NG_LevelMax = Add<UILabel>("LevelMax"); menu.NG_LevelMax2 = Add<UILabel>("LevelMax2"); menu.ACID = Add<UILabel>("ACID");
			menu.Storytarget = new GameObject("Story"); menu.Storytarget.SetActive(false);
			menu.NG_Level = new GameObject("NG_Level");
			// The grid's object is CreateTarget, whose children Main reads as the level items.
			menu.UpdateCreateTarget = Add<UIGrid>("Levels", menu.NG_Level.transform); menu.CreateTarget = menu.UpdateCreateTarget.gameObject;
			menu.Frame = new GameObject("Frame");
			menu.NG_PlayersTask = new GameObject("NG_PlayersTask");
			menu.MissionUpdateCreateTarget = Add<UIGrid>("Tasks", menu.NG_PlayersTask.transform); menu.MissionCreateTarget = menu.MissionUpdateCreateTarget.gameObject;
		}
		if (level == "C01")
		{
			// The pool comes first, because the PL_ calls reach it through FindObjectOfType.
			new GameObject("GamePool").AddComponent<GamePool>();
			Add<AudioSource>("PlaySound");
			var enemy = new GameObject("Enemy");
			enemy.AddComponent<_00_EasySave>();
			var ai = enemy.AddComponent<EnemyAI>();
			ai.MonsterName = new[] { "M001" }; ai.MonsterNumber = 1;
			var camera = Add<Camera>("Main Camera");
			camera.tag = "MainCamera";
			// At y 20 with a 90° x rotation, the camera looks straight down on the x–z plane.
			camera.transform.position = new Vector3(0, 20, 0); camera.transform.rotation = Quaternion.Euler(90, 0, 0);
			camera.gameObject.AddComponent<HealthLight>();
			var ngui = new GameObject("NGUI");
			ngui.AddComponent<_00_EasySave>(); ngui.AddComponent<AudioSource>();
			var hud = ngui.AddComponent<NGUIExplorer>();
			hud.NG_Label = Add<UILabel>("Floor"); hud.FPS_Label = Add<UILabel>("FPS"); hud.NG_MagazineN = Add<UILabel>("Magazine");
			hud.Money = Add<UILabel>("Money"); hud.Money.gameObject.AddComponent<TweenScale>();
			hud.NG_Gun = Add<UISlider>("NG_Gun"); hud.NG_Magazine = Add<UISlider>("NG_Magazine"); hud.GunTextures = Add<UISprite>("Gun");
			hud.SetEnemyAI = ai;
			var zone = new GameObject("Zone");
			zone.AddComponent<_02_GenMonster>();
			// A trigger of size 6 at x 8 spans x 5 to 11 and z −3 to 3.
			Trigger(zone, 6);
			zone.transform.position = new Vector3(8, 0, 0);
			for (int i = 1; i <= 4; i++)
			{
				var bone = new GameObject("Bone00" + i);
				bone.transform.parent = zone.transform;
				// The bones land at (8,0,0), (10,0,0), (8,0,2) and (8,0,0) in world space, since
				// the positions are set after parenting.
				bone.transform.position = new Vector3(i == 2 ? 10 : 8, 0, i == 3 ? 2 : 0);
			}
			var player = new GameObject("Player");
			player.tag = "Player";
			player.AddComponent<_00_EasySave>(); player.AddComponent<Rigidbody>(); player.AddComponent<AudioSource>(); player.AddComponent<MeshRenderer>();
			player.AddComponent<BoxCollider>();
			var anim = player.AddComponent<playeranimation>(); var controls = player.AddComponent<playercontrols>(); var weapons = player.AddComponent<playerweapons>();
			// The weapon, control and animation scripts are wired to each other both ways before
			// any of them starts.
			weapons.animScript = anim; weapons.controlScript = controls; controls.weaponScript = weapons; controls.animatorScript = anim;
			player.AddComponent<playercurrency>();
			player.AddComponent<playerhp>();
		}
	}
}
