/*
 * Starts scenes that hold one save-setup component beside _00_EasySave under EngineHost. For each
 * start it checks which scene the component asks to load and what it leaves in PlayerPrefs and ES2
 * files. Start catches the requested scene through the SceneLoaded hook during one step. NewGame
 * uses Start to lay down a fresh save, which NewGameSaveIsReadBack then reads back through the
 * shop widgets.
 */
using UnityEngine;
using Xunit;

public class SaveDataTests
{
	/// <summary>
	/// Default settings for reading back what the started components saved to ES2.
	/// </summary>
	static readonly ES2Settings S = new ES2Settings();

	// One start of a scene holding T beside its _00_EasySave; returns the scene it then loads.
	static string Start<T>() where T : Component
	{
		string next = null;
		// Set before the step so the load the component asks for is caught; next stays null if no
		// load is asked for.
		EngineHost.SceneLoaded = n => next = n;
		GameObject go = new GameObject(typeof(T).Name);
		go.AddComponent<_00_EasySave>();
		go.AddComponent<T>();
		EngineHost.Step();
		return next;
	}

	internal static void NewGame()
	{
		EngineHost.Reset();
		Assert.Equal("B01", Start<DefaultSaveInitializer>());
	}

	[Fact]
	public void LoaderFirstLaunchThenLaterOne()
	{
		EngineHost.Reset();
		// Korean is expected to be stored as the language unchanged.
		EngineHost.SystemLanguage = SystemLanguage.Korean;
		Assert.Equal("A01", Start<loader>());
		Assert.Equal(1f, PlayerPrefs.GetFloat("MusicVolume"));
		Assert.Equal("Korean", PlayerPrefs.GetString("Language"));
		Assert.Equal("true", ES2.Load<string>("Online.js?tag=OnlineCheck", S));
		Assert.Equal(10, PlayerPrefs.GetInt("Full-Advertising"));
		Assert.Equal(1, PlayerPrefs.GetInt("OnlineCheck"));
		Assert.Equal(2.3f, PlayerPrefs.GetFloat("Announcement"));
		Assert.Equal(1, PlayerPrefs.GetInt("Story"));

		// A later start reruns no step and keeps what the player changed.
		EngineHost.Restart();
		PlayerPrefs.SetFloat("MusicVolume", 0.4f);
		PlayerPrefs.SetInt("Full-Advertising", 3);
		ES2.Save("false", "Online.js?tag=OnlineCheck", S);
		// With the first-launch values already in place, the loader goes to B01 instead of A01.
		Assert.Equal("B01", Start<loader>());
		Assert.Equal(0.4f, PlayerPrefs.GetFloat("MusicVolume"));
		Assert.Equal(3, PlayerPrefs.GetInt("Full-Advertising"));
		Assert.Equal("false", ES2.Load<string>("Online.js?tag=OnlineCheck", S));
		Assert.Equal("Korean", PlayerPrefs.GetString("Language"));
	}

	[Fact]
	public void LoaderFallsBackToEnglish()
	{
		EngineHost.Reset();
		// Dutch is expected not to be kept, which leaves English as the language.
		EngineHost.SystemLanguage = SystemLanguage.Dutch;
		Start<loader>();
		Assert.Equal("English", PlayerPrefs.GetString("Language"));
	}

	[Fact]
	public void NewGameSaveIsReadBack()
	{
		NewGame();
		NGUIRestStr shop = NguiWidgetsTests.Shop();
		// One step lets the shop read the new-game save before its texts are checked.
		EngineHost.Step();
		Assert.Equal(new[] { "140", "10", "5", "2.6", "3" }, new[] { shop.HPText.text, shop.HpReTimeText.text, shop.SpeedText.text, shop.RollnuText.text, shop.RollCoolingtimeText.text });
		Assert.Equal(new[] { "400", "600", "600", "1100", "600" }, new[] { shop.HPStrText.text, shop.HpReTimeStrText.text, shop.SpeedStrText.text, shop.RollnuStrText.text, shop.RollCoolingtimeStrText.text });
		Assert.Equal(Color.red, shop.HPStrText.color);
		Assert.Equal("TA_01", ES2.Load<string>("Protagonist.js?tag=Knife", S));
		Assert.Equal("TB_01", ES2.Load<string>("Protagonist.js?tag=Gun", S));
		Assert.Equal(0, ES2.Load<int>("Protagonist.js?tag=WeaponTB_01_Mag", S));
		Assert.Equal("true", ES2.Load<string>("Online.js?tag=OnlineCheck", S));
		Assert.Equal(1, PlayerPrefs.GetInt("WeaponTB_01"));
		Assert.Equal(10, PlayerPrefs.GetInt("Full-Advertising"));
	}
}
