using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

public class BuildTests
{
	/// <summary>
	/// xUnit makes a new instance of the class for every test, so this reset runs ahead of each
	/// one.
	/// </summary>
	public BuildTests() { EngineHost.Reset(); }

	/// <summary>
	/// The object is parented before its components are added. Because the parent setter keeps
	/// world position, a fresh object stays at the world origin rather than at its parent's
	/// position. A null parent leaves it at the root.
	/// </summary>
	static GameObject Go(string name, Transform parent, params Type[] parts)
	{
		var g = new GameObject(name);
		g.transform.parent = parent;
		foreach (Type t in parts) g.AddComponent(t);
		return g;
	}
	/// <summary>Held inactive: a scene object whose fields are set before its Awake.</summary>
	static GameObject Off(string name, params Type[] parts)
	{
		var g = new GameObject(name);
		g.SetActive(false);
		foreach (Type t in parts) g.AddComponent(t);
		return g;
	}
	/// <summary>A prefab: under an inactive holder it never runs; its copies come out active.</summary>
	static GameObject Prefab(string name, params Type[] parts)
	{
		var holder = new GameObject("prefabs");
		holder.SetActive(false);
		return Go(name, holder.transform, parts);
	}
	/// <summary>Every public Texture and AudioClip field gets a placeholder named as the field.</summary>
	static T Assets<T>(T c)
	{
		// Only public fields whose declared type is exactly Texture or AudioClip are filled.
		// Subclass-typed fields, arrays and all other fields are untouched. The component is
		// returned so a GetComponent call can be wrapped inline.
		foreach (var f in c.GetType().GetFields())
			if (f.FieldType == typeof(Texture)) f.SetValue(c, new Texture2D(1, 1) { name = f.Name });
			else if (f.FieldType == typeof(AudioClip)) f.SetValue(c, new AudioClip { name = f.Name });
		return c;
	}
	/// <summary>
	/// The null-conditional gives null when the material has no main texture; a missing Renderer
	/// still throws.
	/// </summary>
	static string Tex(GameObject g) { return g.GetComponent<Renderer>().material.mainTexture?.name; }
	/// <summary>
	/// Copies made by Instantiate carry the suffix "(Clone)", so callers count those names.
	/// </summary>
	static int Count(string name) { return Object.FindObjectsOfType<GameObject>().Count(g => g.name == name); }
	/// <summary>
	/// Allows 0.002 of distance for values that pass through rotation and scale arithmetic; the
	/// failure message shows both vectors.
	/// </summary>
	static void Near(Vector3 want, Vector3 got) { Assert.True((want - got).magnitude < 2e-3f, want + " != " + got); }
	static Collider Col(GameObject g) { return g.GetComponent<Collider>(); }

	/// <summary>What every level keeps: permanentobjects with the GUI (death text) and the player.</summary>
	static GameObject Permanent(params Type[] playerParts)
	{
		var root = Go("permanentobjects", null, typeof(PersistentObject));
		var gui = Go("GUI", root.transform);
		// The death text starts hidden; the fader test expects it shown only during game over.
		Go("youdiedtext", gui.transform, typeof(GUIText)).GetComponent<GUIText>().enabled = false;
		// A BoxCollider is always added so that Col(player) has a collider to pass in trigger
		// messages.
		var player = Go("Player", root.transform, playerParts.Concat(new[] { typeof(BoxCollider) }).ToArray());
		player.tag = "Player";
		return player;
	}
	static GUITexture Fader() { return Go("fader", null, typeof(GUITexture), typeof(fader)).GetComponent<GUITexture>(); }
	/// <summary>
	/// Puts the camera 10 units above the origin, looking straight down. The overlay and corner
	/// tests compute their expected positions from this set-up.
	/// </summary>
	static GameObject TopDownCamera(params Type[] parts)
	{
		var cam = Go("Main Camera", null, new[] { typeof(Camera) }.Concat(parts).ToArray());
		cam.tag = "MainCamera";
		cam.transform.position = new Vector3(0, 10, 0);
		cam.transform.rotation = Quaternion.Euler(90, 0, 0);
		return cam;
	}

	[Fact]
	public void PersistentObjectSurvivesALevelLoad()
	{
		var kept = new GameObject("permanentobjects");
		kept.AddComponent<PersistentObject>();
		var other = new GameObject("scenery");
		// One step before the load lets the components start; one after lets the checks see the
		// new level. An Object tests false once it has been destroyed.
		EngineHost.Step();
		Application.LoadLevel("B01");
		EngineHost.Step();
		Assert.Equal("B01", Application.loadedLevelName);
		Assert.True(kept);
		Assert.False(other);
	}

	[Fact]
	public void ActiveCloseHidesItsObjectAndFindTrianglesLogsNonConvexTriggerMeshColliders()
	{
		// The panel is already inactive right after AddComponent, before any step.
		var panel = Go("panel", null, typeof(ActiveClose));
		Assert.False(panel.activeSelf);
		Go("bad", null, typeof(MeshCollider)).GetComponent<MeshCollider>().isTrigger = true;
		var convex = Go("convex", null, typeof(MeshCollider)).GetComponent<MeshCollider>();
		convex.isTrigger = convex.convex = true;
		Go("solid", null, typeof(MeshCollider));
		Go("checker", null, typeof(FindTriangles));
		EngineHost.Step();
		// Only the trigger that is not convex is reported. The convex trigger and the non-trigger
		// collider produce nothing.
		Assert.Equal(new[] { "發現不合法的三角面bad" }, EngineHost.Logs);
		panel.SetActive(true);
		EngineHost.Step();
		// Once reactivated, the panel is not hidden again on later frames.
		Assert.True(panel.activeSelf);
	}

	static playerhealth Hearts(out GUITexture[] hearts)
	{
		var player = Permanent(typeof(MeshRenderer), typeof(Rigidbody), typeof(AudioSource), typeof(playerhealth));
		// The volume is set here so the death test can check it is back to 0.3 after respawn.
		player.GetComponent<AudioSource>().volume = 0.3f;
		var gui = player.transform.parent.Find("GUI");
		hearts = new[] { 1, 2, 3 }.Select(i => Go("heart" + i, gui, typeof(GUITexture)).GetComponent<GUITexture>()).ToArray();
		var h = Assets(player.GetComponent<playerhealth>());
		h.heart1 = hearts[0]; h.heart2 = hearts[1]; h.heart3 = hearts[2];
		return h;
	}
	/// <summary>
	/// Heart textures are the placeholders from Assets, so these names are the playerhealth field
	/// names.
	/// </summary>
	static string Shown(GUITexture[] hearts) { return string.Join(" ", hearts.Select(x => x.texture.name)); }
	static GameObject Enemy() { var e = Go("slime", null, typeof(BoxCollider)); e.tag = "enemy"; return e; }

	[Fact]
	public void PlayerHealthLosesOneHeartHalfPerEnemyContactWithAFlashAndAHeartPickupGivesTwo()
	{
		var h = Hearts(out var hearts);
		EngineHost.Step();
		Assert.Equal("whole whole whole", Shown(hearts));
		var enemy = Enemy();
		h.SendMessage("OnCollisionStay", new Collision(enemy));
		h.SendMessage("OnCollisionStay", new Collision(enemy));
		// Two contacts in a row cost only one half: the stored health goes from 6 to 5, and the
		// third heart shows half.
		Assert.Equal("whole whole half", Shown(hearts));
		Assert.Equal(5f, PlayerPrefs.GetFloat("playerHealth"));
		// The hurt flash reddens the material, and it is back to white 0.4 s later.
		Assert.Equal(0.6f, h.GetComponent<Renderer>().material.color.r);
		EngineHost.Run(0.4f);
		Assert.Equal(Color.white, h.GetComponent<Renderer>().material.color);
		// This contact comes after the flash, so it counts: health 4, and the third heart is
		// empty.
		h.SendMessage("OnCollisionStay", new Collision(enemy));
		Assert.Equal("whole whole empty", Shown(hearts));
		for (int i = 0; i < 2; i++)
		{
			var pickup = Go("heart", null, typeof(SphereCollider));
			pickup.tag = "heart";
			h.SendMessage("OnTriggerEnter", Col(pickup));
			EngineHost.Step();
			Assert.Equal("whole whole whole", Shown(hearts));
			// A pickup adds two halves but stops at 6. The second pickup, taken at full health,
			// still leaves 6 and is still destroyed.
			Assert.Equal(6f, PlayerPrefs.GetFloat("playerHealth"));
			Assert.False(pickup);
		}
		// Four sounds in all: the ignored second contact played none.
		Assert.Equal(new[] { h.hurtSound, h.hurtSound, h.heartSound, h.heartSound }, h.GetComponent<AudioSource>().played);
	}

	[Fact]
	public void PlayerDeathFadesRespawnsWithFullHeartsAndTheNextLevelUndoesTheFreeze()
	{
		// Stored before the player is built, so it starts with one half: "half empty empty".
		PlayerPrefs.SetFloat("playerHealth", 1);
		var h = Hearts(out var hearts);
		var fade = Fader();
		EngineHost.Run(1.1f);
		Assert.Equal("half empty empty", Shown(hearts));
		h.SendMessage("OnCollisionStay", new Collision(Enemy()));
		EngineHost.Step();
		Assert.Equal("empty empty empty", Shown(hearts));
		// Death sets drag to 1000, which holds the player still while the fader runs.
		Assert.Equal(1000f, h.GetComponent<Rigidbody>().drag);
		Assert.True(fade.enabled);
		EngineHost.Run(1.55f);
		Assert.Equal("whole whole whole", Shown(hearts));
		// Respawn refills the hearts and moves the player to this fixed spot about 1.55 s after
		// death.
		Near(new Vector3(-2.5f, 0.5f, 3.5f), h.transform.position);
		EngineHost.Run(1.2f);
		// After another 1.2 s, playerhouse is loaded, and drag and volume are back to their
		// earlier values.
		Assert.Equal("playerhouse", Application.loadedLevelName);
		Assert.Equal(0f, h.GetComponent<Rigidbody>().drag);
		Assert.Equal(0.3f, h.GetComponent<AudioSource>().volume);
	}

	[Fact]
	public void SlimeWandersAnimatesTintsWhenHurtAndDropsAndExplodesAtZero()
	{
		// The seed makes the wandering repeat from run to run.
		Random.InitState(3);
		var boom = Prefab("explosion", typeof(MeshRenderer), typeof(AudioSource), typeof(explosion));
		Assets(boom.GetComponent<explosion>());
		var s = Assets(Go("slime", null, typeof(MeshRenderer), typeof(Rigidbody), typeof(AudioSource), typeof(SlimeEnemy)).GetComponent<SlimeEnemy>());
		s.heart = Prefab("heart"); s.GemPrefab = Prefab("gem"); s.explosion = boom;
		EngineHost.Step();
		// The walk frames alternate: blob1 at start, blob2 by 0.14 s.
		Assert.Equal("blob1", Tex(s.gameObject));
		EngineHost.Run(0.14f);
		Assert.Equal("blob2", Tex(s.gameObject));
		EngineHost.Run(3);
		Assert.NotEqual(0f, Math.Abs(s.transform.position.x) + Math.Abs(s.transform.position.z));
		s.SendMessage("takeDamage", 1);
		// The first hit tints the slime green and stops its movement; the tint is gone after 0.3
		// s.
		Assert.Equal(new Color(0.5f, 1, 0.5f, 1), s.GetComponent<Renderer>().material.color);
		Assert.Equal(Vector3.zero, s.GetComponent<Rigidbody>().velocity);
		EngineHost.Run(0.3f);
		Assert.Equal(Color.white, s.GetComponent<Renderer>().material.color);
		s.SendMessage("takeDamage", 1);
		EngineHost.Step();
		Assert.False(s);
		// The second hit kills it, and exactly one drop appears, either a heart or a gem.
		Assert.Equal(1, Count("heart(Clone)") + Count("gem(Clone)"));
		var blast = GameObject.Find("explosion(Clone)");
		Assert.Equal("explosion1", Tex(blast));
		// The explosion copy shows its first frame and plays its sound once, then destroys itself
		// within 0.3 s.
		Assert.Equal("explosionSound", blast.GetComponent<AudioSource>().played.Single().name);
		EngineHost.Run(0.3f);
		Assert.False(blast);
	}

	[Fact]
	public void StoneMonsterSleepsUntilThePlayerTouchesItThenChases()
	{
		var player = Permanent();
		player.transform.position = new Vector3(10, 0.5f, 0);
		var st = Assets(Go("stone", null, typeof(MeshRenderer), typeof(Rigidbody), typeof(AudioSource), typeof(stonemonster)).GetComponent<stonemonster>());
		st.GetComponent<Rigidbody>().isKinematic = true;
		EngineHost.Run(1);
		st.SendMessage("takeDamage", 1);
		// While asleep, a hit still lowers health to 4, but the monster does not move.
		Assert.Equal(4, st.health);
		Assert.Equal(0f, st.transform.position.x);
		st.SendMessage("OnCollisionEnter", new Collision(player));
		Assert.Equal("idleDown", Tex(st.gameObject));
		EngineHost.Run(0.4f);
		// Touched by the player, it faces down and is still kinematic 0.4 s later.
		Assert.True(st.GetComponent<Rigidbody>().isKinematic);
		EngineHost.Run(1);
		// A second later it has moved toward the player at x = 10, showing a right-facing frame.
		Assert.True(st.transform.position.x > 0.5f);
		Assert.Contains(Tex(st.gameObject), new[] { "right1", "idleRight", "right2" });
	}

	[Fact]
	public void ArrowShooterFiresOncePerDrawAndTheArrowSticksDamagesOnceAndExpires()
	{
		var shot = Prefab("arrow", typeof(Rigidbody), typeof(MeshRenderer), typeof(BoxCollider), typeof(arrow));
		Assets(shot.GetComponent<arrow>());
		var bow = Go("bow", null, typeof(MeshRenderer), typeof(ArrowShooter));
		Assets(bow.GetComponent<ArrowShooter>()).arrow = shot;
		EngineHost.Run(0.2f);
		Assert.Equal("BowDrawnTexture", Tex(bow));
		var a = GameObject.Find("arrow(Clone)");
		// The bow draws within 0.2 s and fires one arrow at about 16 units per second toward −z.
		Assert.InRange(a.GetComponent<Rigidbody>().velocity.z, -16f, -15.9f);
		EngineHost.Run(0.5f);
		// No second arrow comes until resetBow. After the reset, one step still shows one arrow,
		// and a second appears only after another 0.2 s draw.
		Assert.Equal(1, Count("arrow(Clone)"));
		bow.SendMessage("resetBow");
		Assert.Equal("BowIdleTexture", Tex(bow));
		EngineHost.Step();
		Assert.Equal(1, Count("arrow(Clone)"));
		EngineHost.Run(0.2f);
		Assert.Equal(2, Count("arrow(Clone)"));

		var enemy = Go("slime", null, typeof(MeshRenderer), typeof(Rigidbody), typeof(AudioSource), typeof(BoxCollider), typeof(SlimeEnemy));
		enemy.tag = "enemy";
		a.SendMessage("OnCollisionEnter", new Collision(enemy));
		// The slime's health drops to 1 after this single arrow hit.
		Assert.Equal(1, enemy.GetComponent<SlimeEnemy>().health);
		// Sticking means parented to the enemy, kinematic, with its collider off so it cannot hit
		// again.
		Assert.Same(enemy.transform, a.transform.parent);
		Assert.True(a.GetComponent<Rigidbody>().isKinematic);
		Assert.False(Col(a).enabled);
		EngineHost.Run(0.4f);
		Assert.Equal("arrow2", Tex(a));
		EngineHost.Run(10);
		// The stuck arrow switches to its second frame by 0.4 s and is gone within 10 s.
		Assert.False(a);
	}

	[Fact]
	public void GemsAndHeartsScatterOnSpawnArePulledByANearPlayerAndScatterAgainOnReplay()
	{
		Random.InitState(7);
		// The player sits at the origin, 20 units from each spawn.
		var player = new GameObject("Player");
		foreach (Type type in new[] { typeof(GemMagnet), typeof(heart) })
		{
			var g = Go(type.Name, null, typeof(Rigidbody), type);
			g.transform.position = new Vector3(20, 0, 0);
			var rb = g.GetComponent<Rigidbody>();
			EngineHost.Step();
			Vector3 scatter = rb.velocity;
			Assert.NotEqual(Vector3.zero, scatter);
			EngineHost.Step();
			// At 20 units the pull does nothing, so the scatter velocity from the first step is
			// unchanged.
			Assert.Equal(scatter, rb.velocity);
			g.transform.position = new Vector3(4, 0, 0);
			EngineHost.Step(); EngineHost.Step();
			// At 4 units, two steps pull the velocity toward the player by more than 1 on x.
			Assert.True(rb.velocity.x < scatter.x - 1, type.Name);
			g.SendMessage("REPLAY_N");
			Assert.NotEqual(scatter, rb.velocity);
			Assert.InRange(rb.velocity.x, -20, 19);
			// The replay scatter picks new values: x stays within −20 to 19, and z is a whole
			// number.
			Assert.Equal(Math.Round(rb.velocity.z), rb.velocity.z);
			// Destroyed so that the heart pass runs without the gem.
			Object.Destroy(g);
		}
	}

	[Fact]
	public void ChestPaysOutOnceToATouchWithThePlayerInsideAndStaysOpen()
	{
		chest Chest()
		{
			var box = Go("chest", null, typeof(MeshRenderer));
			var c = Assets(Go("lid", box.transform, typeof(BoxCollider), typeof(chest)).GetComponent<chest>());
			c.chestId = "chest_A1"; c.treasure1 = Prefab("gem"); c.t1Quantity = 3; c.treasure2 = Prefab("heart");
			return c;
		}
		var lid = Chest();
		var player = Permanent();
		EngineHost.Step();
		Assert.Equal("chestClosed", Tex(lid.transform.parent.gameObject));
		// A player contact with no touch pays nothing, and neither does a slime contact with a
		// touch.
		lid.SendMessage("OnTriggerStay", Col(player));
		EngineHost.Touches.Add(new Touch { position = new Vector2(600, 100) });
		lid.SendMessage("OnTriggerStay", Col(Go("slime", null, typeof(BoxCollider))));
		Assert.Equal(0, Count("gem(Clone)"));
		lid.SendMessage("OnTriggerStay", Col(player));
		lid.SendMessage("OnTriggerStay", Col(player));
		// Two touches with the player inside pay out only once: 3 gems and 1 heart. The opened
		// state is then stored under the chest's id.
		Assert.Equal(3, Count("gem(Clone)"));
		Assert.Equal(1, Count("heart(Clone)"));
		Assert.Equal(1f, PlayerPrefs.GetFloat("chest_A1"));
		Assert.Equal("chestOpen", Tex(lid.transform.parent.gameObject));

		// The load removes the earlier gems, so the zero below means the rebuilt chest pays
		// nothing. That holds even though the touch and the player are still present, because the
		// stored id marks it open.
		Application.LoadLevel("B01");
		EngineHost.Step();
		lid = Chest();
		EngineHost.Step();
		Assert.Equal("chestOpen", Tex(lid.transform.parent.gameObject));
		lid.SendMessage("OnTriggerStay", Col(player));
		Assert.Equal(0, Count("gem(Clone)"));
	}

	[Fact]
	public void InventoryShowsSlotsByAmountAndMovesTheSelectionOverEmptySlots()
	{
		TopDownCamera(typeof(GUILayer));
		PlayerPrefs.SetFloat("sword", 1);
		PlayerPrefs.SetFloat("potion", 2);
		// The GUI is held inactive while its fields are wired, so inventory and slotmanager wake
		// with them set.
		var gui = Off("GUI");
		var inv = Assets(Go("inventory", gui.transform, typeof(AudioSource), typeof(inventory)).GetComponent<inventory>());
		var picked = Go("itemselected", gui.transform, typeof(GUITexture)).GetComponent<GUITexture>();
		inv.selection = Go("selection", gui.transform, typeof(GUITexture)).GetComponent<GUITexture>();
		picked.transform.localScale = inv.selection.transform.localScale = new Vector3(0.05f, 0.05f, 1);
		var slots = new GUITexture[17];
		for (int i = 1; i <= 16; i++)
		{
			var s = Go("slot" + i, gui.transform, typeof(GUITexture), typeof(slotmanager));
			// A 4×4 grid: slot i sits at x = 0.1·(1+(i−1)%4) and y = 0.8−0.1·((i−1)/4). For
			// example, slot 3 is at (0.3, 0.8) and slot 5 at (0.1, 0.7).
			s.transform.position = new Vector3(0.1f * (1 + (i - 1) % 4), 0.8f - 0.1f * ((i - 1) / 4), 0);
			s.transform.localScale = new Vector3(0.05f, 0.05f, 1);
			s.GetComponent<slotmanager>().itemId = i == 1 ? "sword" : i == 3 ? "potion" : i == 16 ? "" : "item" + i;
			slots[i] = s.GetComponent<GUITexture>();
			slots[i].texture = new Texture2D(1, 1) { name = "icon" + i };
			// The slot fields are public and named slot1 to slot16, so reflection fills them.
			typeof(inventory).GetField("slot" + i).SetValue(inv, slots[i]);
		}
		gui.SetActive(true);
		// Only slots whose item has a stored amount are shown: the sword and the potion.
		Assert.Equal(new[] { 1, 3 }, Enumerable.Range(1, 16).Where(i => slots[i].enabled));
		EngineHost.Step();

		EngineHost.KeyDown("d");
		EngineHost.Step();
		// Moving right from slot 1 skips the empty slot 2 and lands on 3. The selection then moves
		// there at z = 2.
		Assert.Equal(3f, PlayerPrefs.GetFloat("slotSet"));
		Assert.Equal("icon3", picked.texture.name);
		Near(new Vector3(0.3f, 0.8f, 2), inv.selection.transform.position);
		EngineHost.KeyDown("s");
		EngineHost.Step();
		// Moving down finds no filled slot, so the selection stays put.
		Assert.Equal(3f, PlayerPrefs.GetFloat("slotSet"));
		EngineHost.KeyDown("left");
		EngineHost.Step();
		Assert.Equal(1f, PlayerPrefs.GetFloat("slotSet"));
		// This is slot 3's spot in pixels, (307.2, 614.4), on the 1024×768 screen the numbers
		// assume.
		EngineHost.MousePosition = new Vector3(0.3f * 1024, 0.8f * 768);
		EngineHost.MouseButtonDown(0);
		EngineHost.Step();
		Assert.Equal(3f, PlayerPrefs.GetFloat("slotSet"));
		// Three sounds: right, left and the click. The blocked move down played none.
		Assert.Equal(3, inv.GetComponent<AudioSource>().played.Count);
	}

	[Fact]
	public void VillagerWandersAndATouchNearItStopsItFacesThePlayerAndTypesItsLines()
	{
		// The seed fixes the villager's wandering.
		Random.InitState(5);
		var player = Permanent();
		var bg = Go("talkbg", Go("GUI", null).transform, typeof(GUITexture), typeof(AudioSource), typeof(talkmanager));
		bg.GetComponent<GUITexture>().enabled = false;
		var lines = new[] { 1, 2, 3, 4 }.Select(i => Go("line" + i, bg.transform, typeof(GUIText)).GetComponent<GUIText>()).ToArray();
		var tm = Assets(bg.GetComponent<talkmanager>());
		tm.line1GUI = lines[0]; tm.line2GUI = lines[1]; tm.line3GUI = lines[2]; tm.line4GUI = lines[3];
		var npc = Go("villager", null, typeof(MeshRenderer), typeof(Rigidbody), typeof(npcbehavior));
		Assets(npc.GetComponent<npcbehavior>());
		var talk = Go("talk", npc.transform, typeof(SphereCollider), typeof(Rigidbody), typeof(npctalk)).GetComponent<npctalk>();
		talk.line1 = "Welcome"; talk.line2 = "Bye";
		EngineHost.Run(3);
		Assert.NotEqual(0f, Math.Abs(npc.transform.position.x) + Math.Abs(npc.transform.position.z));

		// Far to the right and a little below, with a wall in the trigger too, processed first.
		player.transform.position = npc.transform.position + new Vector3(3, 0, -1);
		var touch = new Touch { position = new Vector2(600, 100) };
		EngineHost.Touches.Add(touch);
		talk.SendMessage("OnTriggerStay", Col(Go("wall", null, typeof(BoxCollider))));
		talk.SendMessage("OnTriggerStay", Col(player));
		EngineHost.Run(0.1f);
		Assert.True(bg.GetComponent<GUITexture>().enabled);
		Assert.Equal(Vector3.zero, npc.GetComponent<Rigidbody>().velocity);
		// The player is 3 to the right and 1 below, so x dominates and the villager faces right.
		Assert.Equal("idleRight", Tex(npc));

		// Held, the touch toggles nothing; lifted and touched again, it closes the box mid-line.
		talk.SendMessage("OnTriggerStay", Col(player));
		Assert.True(bg.GetComponent<GUITexture>().enabled);
		// Clearing the touches for one trigger call registers the lift; adding the touch back
		// makes a fresh press.
		Action retouch = () => { EngineHost.Touches.Clear(); talk.SendMessage("OnTriggerStay", Col(player)); EngineHost.Touches.Add(touch); talk.SendMessage("OnTriggerStay", Col(player)); };
		retouch();
		Assert.False(bg.GetComponent<GUITexture>().enabled);
		EngineHost.Run(0.3f);
		Assert.All(lines, l => Assert.True(string.IsNullOrEmpty(l.text)));
		// Reopened, each line is typed once.
		retouch();
		EngineHost.Run(1f);
		// Lines three and four are not set on npctalk and stay null.
		Assert.Equal(new[] { "Welcome", "Bye", null, null }, lines.Select(l => l.text));
	}

	[Fact]
	public void DoorOpensAndClosesWithSoundAndTheExitFadesMovesThePlayerAndLoadsTheScene()
	{
		var player = Permanent();
		var fade = Fader();
		var door = Go("door", null, typeof(MeshRenderer));
		var anim = Assets(Go("doorway", door.transform, typeof(AudioSource), typeof(dooranimation)).GetComponent<dooranimation>());
		anim.SendMessage("OnTriggerEnter", Col(player));
		// The textures change on the parent door, and doorSound plays on both entry and exit.
		Assert.Equal("openDoor", Tex(door));
		anim.SendMessage("OnTriggerExit", Col(player));
		Assert.Equal("closedDoor", Tex(door));
		Assert.Equal(2, anim.GetComponent<AudioSource>().played.Count(c => c == anim.doorSound));

		var exit = Go("exit", null, typeof(BoxCollider), typeof(doormanager)).GetComponent<doormanager>();
		exit.sceneName = "C01"; exit.teleportX = 4; exit.teleportZ = -7;
		// The wait lets the opening fade finish, so the fader is off before the exit is touched.
		EngineHost.Run(1.1f);
		Assert.False(fade.enabled);
		exit.SendMessage("OnCollisionEnter", new Collision(player));
		EngineHost.Run(0.2f);
		Assert.True(fade.enabled);
		// After 0.2 s the fade-out is at about 0.2 alpha, and the level has not yet changed.
		Assert.InRange(fade.color.a, 0.15f, 0.25f);
		Assert.Equal("", Application.loadedLevelName);
		EngineHost.Run(0.1f);
		Assert.Equal("C01", Application.loadedLevelName);
		// By 0.3 s, C01 is loaded and the player is at the teleport point with y = 0.
		Near(new Vector3(4, 0, -7), player.transform.position);
	}

	[Fact]
	public void FaderFadesInAndOnGameOverShowsTheDeathTextTwoSecondsThenLoadsPlayerhouse()
	{
		var text = Permanent().transform.parent.Find("GUI/youdiedtext").GetComponent<GUIText>();
		var fade = Fader();
		EngineHost.Step();
		Assert.True(fade.enabled);
		// The first frame is almost opaque, and the fade-in ends within a second at alpha 0.
		Assert.InRange(fade.color.a, 0.97f, 0.99f);
		EngineHost.Run(1);
		Assert.False(fade.enabled);
		Assert.Equal(0f, fade.color.a);
		fade.SendMessage("setGameOver");
		Assert.True(fade.enabled);
		EngineHost.Run(0.6f);
		Assert.True(text.enabled);
		EngineHost.Run(1.8f);
		Assert.True(text.enabled);
		// Game over shows the death text by 0.6 s and keeps it until past 2.4 s. By 2.7 s the text
		// is hidden and playerhouse is loaded.
		Assert.Equal("", Application.loadedLevelName);
		EngineHost.Run(0.3f);
		Assert.False(text.enabled);
		Assert.Equal("playerhouse", Application.loadedLevelName);
	}

	[Fact]
	public void CameraZoomsInAndFollowsOutsideItsDeadZoneAndSetsongPlaysTheLevelsSong()
	{
		var player = Permanent();
		player.transform.position = new Vector3(10, 0.5f, 5);
		var cam = Go("Main Camera", null, typeof(Camera), typeof(camerafollow));
		var follow = cam.GetComponent<camerafollow>();
		follow.deadZone = 2; follow.followVertical = true;
		EngineHost.Step();
		// With the player at (10, 0.5, 5) and a dead zone of 2, the camera is placed 2 short on
		// both x and z, at (8, 0, 3).
		Assert.Equal(new Vector3(8, 0, 3), cam.transform.position);
		Assert.InRange(cam.GetComponent<Camera>().orthographicSize, 24.8f, 24.9f);
		player.transform.position = new Vector3(9, 0.5f, 4);
		EngineHost.Step();
		// (9, 4) is within 2 of (8, 3) on each axis, so the camera does not move.
		Assert.Equal(new Vector3(8, 0, 3), cam.transform.position);
		EngineHost.Run(4);
		// The orthographic size starts near 24.85 and shrinks to about 8.07 over 4 s.
		Assert.InRange(cam.GetComponent<Camera>().orthographicSize, 8.05f, 8.1f);

		// Placed under permanentobjects, beside the player.
		var music = Go("musicmanager", player.transform.parent, typeof(AudioSource), typeof(musicmanager));
		var mm = Assets(music.GetComponent<musicmanager>());
		foreach (int song in new[] { 2, 2, 1 })
		{
			Go("level", null, typeof(setsong)).GetComponent<setsong>().songNumber = song;
			EngineHost.Step();
		}
		// Asking twice for song 2 plays it once; switching to song 1 plays that.
		Assert.Equal(new[] { mm.song2, mm.song1 }, music.GetComponent<AudioSource>().played);
	}

	[Fact]
	public void MenuPlayKeepsTheSaveAndNewGameWipesIt()
	{
		PlayerPrefs.SetInt("Story", 1);
		Go("menu", null, typeof(menu));
		EngineHost.Step();
		// The click at y 400 plays and keeps the Story key. The click at y 500 removes it, and
		// both load playerhouse.
		EngineHost.Click(new Vector2(500, 400));
		EngineHost.Step();
		Assert.Equal("playerhouse", Application.loadedLevelName);
		Assert.Equal(1, PlayerPrefs.GetInt("Story"));
		Go("menu", null, typeof(menu));
		EngineHost.Step();
		EngineHost.Click(new Vector2(500, 500));
		EngineHost.Step();
		Assert.False(PlayerPrefs.HasKey("Story"));
		Assert.Equal(2, EngineHost.Logs.Count(l => l == "[scene] playerhouse"));
	}

	[Fact]
	public void PulsingLightAndDarknessPinTheOverlayToTheScreenCornersAndPulseItsAlpha()
	{
		foreach (Type type in new[] { typeof(PulsingLight), typeof(_03_Darkness) })
		{
			// Reset inside the loop so each overlay type runs in a fresh scene.
			EngineHost.Reset();
			var prefab = Prefab("T0904");
			foreach (string n in new[] { "Bon_1", "Bon_2", "Bon_3", "Bon_4", "T0904" }) Go(n, prefab.transform, typeof(MeshRenderer));
			// Registered under the prefab's name so the script can load it as a resource.
			EngineHost.RegisterResource("T0904", prefab);
			var cam = TopDownCamera(type);
			type.GetField("d01_Color").SetValue(cam.GetComponent(type), new Color(0, 0, 0, 0.8f));
			EngineHost.Step();
			Transform overlay = cam.transform.GetChild(0);
			string[] corners = { "Bon_2", "Bon_4", "Bon_1", "Bon_3" };
			for (int i = 0; i < 4; i++)
				Near(new Vector3(i < 2 ? 6.667f : -6.667f, 9.639f, i % 2 == 0 ? 5 : -5), overlay.Find(corners[i]).position);
			var alpha = new List<float>();
			for (int i = 0; i < 50; i++) { EngineHost.Step(); alpha.Add(overlay.Find("T0904").GetComponent<Renderer>().material.color.a); }
			Assert.InRange(alpha.Min(), 0.69f, 0.71f);
			// With a set alpha of 0.8, the pulse runs between 0.7 and 0.8.
			Assert.InRange(alpha.Max(), 0.79f, 0.81f);
		}
	}

	[Fact]
	public void ScreenCornersAndMarkerFaderPlaceMarkersAndMarkerAndSelfFaderPulse()
	{
		TopDownCamera();
		var corners = new[] { 0, 1, 2, 3 }.Select(i => new GameObject("corner" + i)).ToArray();
		Go("corners", null, typeof(ScreenCorners)).GetComponent<ScreenCorners>().Corners = corners;
		var glow = Go("glow", null, typeof(MeshRenderer));
		var pin = new GameObject("pin");
		var marker = Go("marker", null, typeof(MarkerFader)).GetComponent<MarkerFader>();
		marker.Markers = new[] { glow, pin };
		var self = Go("self", null, typeof(MeshRenderer), typeof(SelfFader));
		marker.d01_Color = self.GetComponent<SelfFader>().d01_Color = new Color(1, 1, 1, 0.5f);
		EngineHost.Step();
		for (int i = 0; i < 4; i++)
			Near(new Vector3(i < 2 ? 6.667f : -6.667f, -20.3f, i % 2 == 0 ? 5 : -5), corners[i].transform.position);
		Near(new Vector3(-6.667f, -9.3f, -5), pin.transform.position);
		foreach (var g in new[] { glow, self })
		{
			var alpha = new List<float>();
			for (int i = 0; i < 50; i++) { EngineHost.Step(); alpha.Add(g.GetComponent<Renderer>().material.color.a); }
			Assert.InRange(alpha.Min(), 0.39f, 0.41f);
			// With a set alpha of 0.5, both pulse between 0.4 and 0.5.
			Assert.InRange(alpha.Max(), 0.49f, 0.51f);
		}
	}

	[Fact]
	public void CloudDriftsFadesOutAndJumpsBackAndWaterScrollsItsTexture()
	{
		// Built inactive so GOTime and GOSpeed are set before the cloud wakes.
		var cloud = Off("cloud", typeof(MeshRenderer), typeof(DriftingCloud));
		var dc = cloud.GetComponent<DriftingCloud>();
		dc.GOTime = 10; dc.GOSpeed = 2;
		cloud.SetActive(true);
		var water = Go("water", null, typeof(MeshRenderer), typeof(WaterMovement));
		EngineHost.Run(1);
		Material w = water.GetComponent<Renderer>().material;
		// After one second the water's offset is 0.105 on each axis, with a scale of 3 and alpha
		// 0.5.
		Assert.Equal(new Vector2(0.105f, 0.105f), w.mainTextureOffset);
		Assert.Equal(new Vector2(3, 3), w.mainTextureScale);
		Assert.Equal(0.5f, w.color.a);
		EngineHost.Run(5);
		// After 6 s at speed 2 the cloud is near x = 12. At about 10 s it is back near 0 and
		// almost transparent.
		Assert.InRange(cloud.transform.position.x, 11.9f, 12.1f);
		Assert.InRange(cloud.GetComponent<Renderer>().material.color.a, 0.79f, 0.81f);
		EngineHost.Run(4.1f);
		Assert.InRange(cloud.transform.position.x, 0, 0.5f);
		Assert.InRange(cloud.GetComponent<Renderer>().material.color.a, -0.01f, 0.1f);
	}

	[Fact]
	public void BlacksmithAnimatesAndYpositionMobilerepositionShowmobilePlaceAndShow()
	{
		var smith = Go("smith", null, typeof(MeshRenderer), typeof(blacksmith));
		Assets(smith.GetComponent<blacksmith>());
		var ground = new GameObject("ground");
		ground.transform.position = new Vector3(0, 2, 0);
		var tree = Off("tree", typeof(yposition));
		var bush = Off("bush", typeof(yposition));
		tree.GetComponent<yposition>().staticPosition = false;
		// Each is placed at z = 1000 under the ground before activation, so yposition first runs
		// on that position.
		foreach (var g in new[] { tree, bush }) { g.transform.parent = ground.transform; g.transform.position = new Vector3(0, 0, 1000); g.SetActive(true); }
		var button = Off("button", typeof(GUITexture), typeof(mobilereposition), typeof(showmobile));
		button.GetComponent<GUITexture>().enabled = false;
		button.GetComponent<mobilereposition>().xPosition = 0.1f;
		button.GetComponent<mobilereposition>().yPosition = 0.9f;
		button.transform.position = new Vector3(0.5f, 0.5f, 3);
		button.SetActive(true);
		EngineHost.Step();
		Assert.Equal("blacksmith1", Tex(smith));
		Assert.Null(bush.GetComponent<yposition>());
		// The static bush is placed once, and its yposition then removes itself.
		Assert.Equal(0.4f, bush.transform.position.y, 4);
		// The button is moved to the given x and y, keeps its z of 3, and is shown.
		Assert.Equal(new Vector3(0.1f, 0.9f, 3), button.transform.position);
		Assert.True(button.GetComponent<GUITexture>().enabled);
		ground.transform.position = new Vector3(0, 3, 0);
		EngineHost.Run(0.5f);
		Assert.Equal(3f, tree.transform.position.y, 4);
		// Raising the ground by 1 carries the bush from 0.4 to 1.4 as a child. The moving tree is
		// placed again, at 3.
		Assert.Equal(1.4f, bush.transform.position.y, 4);
		Assert.Equal("blacksmith2", Tex(smith));
		// The smith shows its second frame at 0.5 s and is back to the first by 1.02 s.
		EngineHost.Run(0.52f);
		Assert.Equal("blacksmith1", Tex(smith));
	}

	[Fact]
	public void FpsCounterDrawsAnOutlinedLabelUntilToggledAndScoreReporterLogsTheTotal()
	{
		var fps = Go("fps", null, typeof(FpsCounter));
		Go("score", null, typeof(ScoreReporter));
		EngineHost.Run(1);
		Assert.Contains("需要153600$", EngineHost.Logs);
		EngineHost.Drawn.Clear();
		EngineHost.Step();
		// One step draws five copies of the label; the frame rate reads as 50 here.
		Assert.Equal(5, EngineHost.Drawn.Count(d => d.StartsWith("Label FPS:50 ")));
		fps.SendMessage("ONOFF_FPS");
		EngineHost.Drawn.Clear();
		EngineHost.Step();
		// After ONOFF_FPS the counter draws nothing.
		Assert.Empty(EngineHost.Drawn);
	}
}
