/*
 * Drives the menu scene (B01) from the new-game save. The constructor registers the level-item and
 * task prefabs, and Menu seeds the current and highest floors and builds the NGUI menu with its
 * fields. Menu also adds a Banner that logs, in order, the messages the menu sends to
 * permanentobjects. Tests step the engine and check the built level list, labels, saved money,
 * prefs and the banner's log.
 */
using UnityEngine;
using Xunit;
using static FloorPlayTests;

// The menu (B01) built as the scene holds it, with the "Level_" and "PlayersTask_j" prefabs.
public class MenuItemsTests
{
	/// <summary>
	/// Appends each message it receives to got, in call order, including item attribute numbers.
	/// </summary>
	class Banner : MonoBehaviour
	{
		public string got = "";
		void StartInterstitialAd() { got += "ad "; }
		void B1Show() { got += "show "; }
		void B1Hide() { got += "hide "; }
		void SetItemAttribute(int n) { got += "item" + n + " "; }
	}
	Banner banner;

	public MenuItemsTests()
	{
		NewGame("B01");
		// Set before any menu starts; the first test's banner log opens with "ad".
		PlayerPrefs.SetInt("Full-Advertising", 1);
		// Each level item is a Level_ clone whose first child holds the UILabel that Label reads.
		Obj("Label", typeof(UILabel)).transform.parent = Prefab("Level_", typeof(LevelItem), typeof(TaskButton)).transform;
		for (int j = 1; j < 5; j++) Prefab("PlayersTask_" + j);
	}

	NGUIAllRest Menu(int max, int at)
	{
		Save(max, "HighestLadderMAX"); Save(at, "HighestLadder");
		// Created on each Menu call, so each test gets a fresh log.
		banner = Obj("permanentobjects").AddComponent<Banner>();
		Obj("PlaySound", typeof(AudioSource));
		var m = Obj("NGUI", typeof(_00_EasySave), typeof(AudioSource)).AddComponent<NGUIAllRest>();
		m.CoSound = C<UISlider>("CoSound"); m.Kill = C<UILabel>("Kill"); m.Moneytarget = C<UILabel>("Money");
		m.NG_LevelMax = C<UILabel>("Max"); m.NG_LevelMax2 = C<UILabel>("Max2");
		m.Storytarget = Obj("Story"); m.Storytarget.SetActive(false);
		// The level grid sits under NG_Level, so tests can see the panel hidden after Start and
		// open it again.
		m.NG_Level = Obj("NG_Level"); m.UpdateCreateTarget = C<UIGrid>("Grid"); m.CreateTarget = m.UpdateCreateTarget.gameObject;
		m.CreateTarget.transform.parent = m.NG_Level.transform;
		m.Frame = Obj("Frame");
		m.NG_PlayersTask = Obj("Tasks"); m.MissionUpdateCreateTarget = C<UIGrid>("TaskGrid"); m.MissionCreateTarget = m.MissionUpdateCreateTarget.gameObject;
		return m;
	}

	static string Label(Transform item) { return item.GetChild(0).GetComponent<UILabel>().text; }

	[Fact]
	public void MenuStart_ListsFiftyLevelsDownFromTheHighestAndFramesTheCurrent()
	{
		PlayerPrefs.SetFloat("MusicVolume", 0.5f);
		Save(12, "AllKill"); Save(1, "MissionSuccess2");
		var m = Menu(60, 30);
		EngineHost.Step();
		var list = m.CreateTarget.transform;
		// Fifty items from the highest floor down: 60 to 11, since 60 − 49 = 11; the frame sits on
		// floor 30.
		Assert.Equal(50, list.childCount);
		Assert.Equal("60", Label(list.GetChild(0)));
		Assert.Equal("11", Label(list.GetChild(49)));
		Assert.Equal("30", Label(m.Frame.transform.parent));
		Assert.False(m.NG_Level.activeSelf);
		Assert.Equal("12", m.Kill.text);
		// 100 is the new-game money; the kill label shows the seeded AllKill of 12.
		Assert.Equal("100", m.Moneytarget.text);
		Assert.Equal("60", m.NG_LevelMax.text);
		Assert.Equal(0.5f, m.CoSound.value);
		Assert.True(m.Storytarget.activeSelf);
		// Three of the four PlayersTask prefabs appear.
		Assert.Equal(3, m.MissionCreateTarget.transform.childCount);
		Assert.Equal("ad show ", banner.got);
	}

	[Fact]
	public void MenuActions_ALevelClickLoadsTheFloorAndMissionsPropsAndSoundWork()
	{
		PlayerPrefs.SetInt("StoryPrompt", 1);
		var m = Menu(3, 1);
		EngineHost.Step();
		// StoryPrompt 1 keeps the story hidden.
		Assert.False(m.Storytarget.activeSelf);
		// Two success calls with the same index bring the new-game 100 to 600.
		m.MissionSuccess(1); m.MissionSuccess(1);
		Assert.Equal(600, Load<int>("Money"));
		m.SendMessage("ShowMimezaTask");
		// After the task panel and this props string, the money is 1400 in both the save and the
		// label.
		m.SendMessage("ToGiveProps", "x;money/300;gem/1");
		Assert.Equal(1400, Load<int>("Money"));
		Assert.Equal("1400", m.Moneytarget.text);
		m.SoundControl(0.25f);
		Assert.Equal(0.25f, PlayerPrefs.GetFloat("MusicVolume"));
		Assert.Equal(0.25f, GameObject.Find("PlaySound").GetComponent<AudioSource>().volume);
		m.OPEN_Mimeza();
		m.NG_Level.SetActive(true); // the level panel opened
		// With floors 3 down to 1, child 1 is floor 2; clicking it stores 2 as the current floor,
		// and the next Step loads C01.
		m.CreateTarget.transform.GetChild(1).SendMessage("OnClick");
		Assert.Equal(2, Load<int>("HighestLadder"));
		EngineHost.Step();
		Assert.Equal("C01", Application.loadedLevelName);
		Assert.Equal("ad show hide item4 hide hide ", banner.got);
	}

	[Fact]
	public void ItemForPurchase_ShowsThePriceAndBuysOnATouchTheMoneyCovers()
	{
		// The buyer's money is read from PlayerPrefs.
		PlayerPrefs.SetFloat("money", 50);
		itemforpurchase Item(string id, int price, bool single)
		{
			var i = Obj("Item").AddComponent<itemforpurchase>();
			i.itemId = id; i.price = price; i.singlePurchase = single; i.quantity = 2;
			i.priceText = Obj("Price", typeof(TextMesh));
			return i;
		}
		// The key and gem buy once; the potion can be bought again, 2 at a time.
		var key = Item("key", 40, true); var potion = Item("potion", 10, false); var gem = Item("gem", 60, true);
		EngineHost.Step();
		Assert.Equal("40", key.priceText.GetComponent<TextMesh>().text);
		var p = Obj("Player", typeof(BoxCollider)).GetComponent<Collider>();
		EngineHost.Touches.Add(new Touch { position = new Vector2(100, 100) });
		// A touch at x 100 buys nothing; at x 600 it buys.
		key.OnTriggerStay(p); // outside the buying part of the screen
		Assert.True(key.gameObject.activeSelf);
		EngineHost.Touches[0] = new Touch { position = new Vector2(600, 100) };
		// The potion appears twice under the same held touch and is bought once; the gem, at 60,
		// stays unbought.
		foreach (var i in new[] { key, potion, potion, gem }) i.OnTriggerStay(p);
		Assert.False(key.gameObject.activeSelf);
		Assert.Equal(1, PlayerPrefs.GetFloat("key"));
		Assert.Equal(2, PlayerPrefs.GetFloat("potion")); // a held touch buys once
		var held = EngineHost.Touches[0];
		// Releasing and touching again buys again: 2 + 2 = 4.
		EngineHost.Touches.Clear(); potion.OnTriggerStay(p);
		EngineHost.Touches.Add(held); potion.OnTriggerStay(p);
		Assert.Equal(4, PlayerPrefs.GetFloat("potion"));
		Assert.True(gem.gameObject.activeSelf);
		PlayerPrefs.SetFloat("gem", 1); // bought elsewhere
		PlayerPrefs.SetFloat("potion", 1);
		// Pressing e re-checks what is owned: the gem, saved as 1, hides, and the potion stays.
		EngineHost.KeyDown("e");
		EngineHost.Step();
		Assert.False(gem.gameObject.activeSelf);
		Assert.True(potion.gameObject.activeSelf);
	}
}
