/*
 * Checks four NGUI widgets: the stat shop's prices against ES2 saves, the language popup's
 * PlayerPrefs round trip, a task button passing messages on, and a commodity's price label. Wire
 * fills each public GameObject and UILabel field through reflection, so components start as if
 * wired in the scene.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class NguiWidgetsTests
{
	// Fills the component's object and label fields, as the scene's Inspector would.
	static T Wire<T>(T c) where T : Component
	{
		// Only public fields of type GameObject or UILabel are filled, each with a new object
		// named after the field.
		foreach (var f in typeof(T).GetFields())
			if (f.FieldType == typeof(GameObject)) f.SetValue(c, new GameObject(f.Name));
			else if (f.FieldType == typeof(UILabel)) f.SetValue(c, new GameObject(f.Name).AddComponent<UILabel>());
		return c;
	}

	internal static NGUIRestStr Shop()
	{
		GameObject go = new GameObject("NG_Str");
		go.AddComponent<_00_EasySave>();
		return Wire(go.AddComponent<NGUIRestStr>());
	}

	[Fact]
	public void StatShopChargesRisingPricesAndHidesMaxedRows()
	{
		// Money 1000 and HP_Str level 2 are seeded under the same settings the test reads back
		// with.
		SaveDataTests.NewGame();
		ES2Settings s = new ES2Settings();
		ES2.Save(1000, "Protagonist.js?tag=Money", s);
		ES2.Save(2, "Strengthening.js?tag=HP_Str", s);
		NGUIRestStr shop = Shop();
		EngineHost.Step();
		GameObject hp = new GameObject("NG_UPMoney1");
		// The first HP buy costs 400: money goes from 1000 to 600, HP to 160, and the next price
		// is 520; rows the money covers turn white, the Rollnu row red.
		shop.GetbuySTR(hp);
		Assert.Equal("600", shop.Moneytarget.text);
		Assert.Equal(160f, ES2.Load<float>("Protagonist.js?tag=HP", s));
		Assert.Equal("160", shop.HPText.text);
		Assert.Equal("520", shop.HPStrText.text);
		Assert.Equal(Color.white, shop.HPStrText.color);
		Assert.Equal(Color.white, shop.SpeedStrText.color);
		Assert.Equal(Color.red, shop.RollnuStrText.color);

		// The second buy costs 520, leaving 80; HP_StrOK reaches 2 and the HP row hides.
		shop.GetbuySTR(hp);
		Assert.Equal(80, ES2.Load<int>("Protagonist.js?tag=Money", s));
		Assert.Equal(2, ES2.Load<int>("Protagonist.js?tag=HP_StrOK", s));
		Assert.False(shop.HPStr.activeSelf);

		// Too dear: nothing is charged or raised.
		shop.GetbuySTR(new GameObject("NG_UPMoney3"));
		Assert.Equal(80, ES2.Load<int>("Protagonist.js?tag=Money", s));
		Assert.Equal(5f, ES2.Load<float>("Protagonist.js?tag=Speed", s));
	}

	[Fact]
	public void LanguagePopupShowsSavedLabelThenSavesChoice()
	{
		EngineHost.Reset();
		// A label saved as it is: Start shows it unchanged, and were that saved, "German" would be.
		PlayerPrefs.SetString("Language", "Deutsch");
		UIPopupList popup = LanguagePopup();
		Assert.Equal("Deutsch", popup.value);
		Assert.Equal("Deutsch", PlayerPrefs.GetString("Language"));
		// Choosing a label saves a different stored string, and the next start shows the label
		// again.
		popup.value = "日本语";
		Assert.Equal("Japanese", PlayerPrefs.GetString("Language"));
		EngineHost.Restart();
		Assert.Equal("日本语", LanguagePopup().value);
	}

	static UIPopupList LanguagePopup()
	{
		GameObject go = new GameObject("NG_Language");
		UIPopupList popup = go.AddComponent<UIPopupList>();
		// The popup calls GETLanguageFilters on its own object.
		popup.eventReceiver = go;
		popup.functionName = "GETLanguageFilters";
		go.AddComponent<LanguageFilters>().PopupList = popup;
		// One Step runs Start, which reads the saved pref.
		EngineHost.Step();
		return popup;
	}

	class Heard : MonoBehaviour
	{
		public List<string> got = new List<string>();
		void Ping() { got.Add("ping"); }
		void Say(string s) { got.Add(s); }
	}

	[Fact]
	public void TaskButtonSendsUpFromNGUI()
	{
		EngineHost.Reset();
		GameObject root = new GameObject("UI Root"), ngui = new GameObject("NGUI");
		ngui.transform.parent = root.transform;
		Heard up = root.AddComponent<Heard>(), at = ngui.AddComponent<Heard>();
		// The button is not under NGUI, yet both NGUI and its parent, UI Root, receive every
		// message.
		TaskButton b = new GameObject("PlayersTask_1").AddComponent<TaskButton>();
		b.Message = "Ping";
		b.Message_string = new string[0];
		// With an empty Message_string, Message is sent once with no argument; with two strings,
		// it is sent once for each.
		b.GetSelectMessage();
		b.Message = "Say";
		b.Message_string = new[] { "a", "b" };
		b.GetSelectMessage();
		Assert.Equal(new[] { "ping", "a", "b" }, up.got);
		Assert.Equal(up.got, at.got);
	}

	[Fact]
	public void CommodityShowsPrice()
	{
		EngineHost.Reset();
		GameObject go = new GameObject("Book");
		Commodity c = Wire(go.AddComponent<Commodity>());
		go.SendMessage("GetPrice", "NT$30");
		Assert.Equal("NT$30", c.PriceText.text);
	}
}
