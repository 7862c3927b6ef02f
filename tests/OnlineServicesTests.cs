/*
 * Runs Sample_GetAccount against ArcaletServer, with an NGUI probe recording what reaches NGUI in
 * order. Setup resets both and seeds the settings item class. Boot builds permanentobjects with
 * the OnlineCheck save and pref, then runs 1 s. Restart quits and boots again while prefs and
 * saves stay. The tests follow account creation, settings, reconnection after pushed states,
 * items, private messages and the leaderboard; a last test checks the PlayWin connect button.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class OnlineServicesTests
{
	// What Sample_GetAccount tells the object "NGUI".
	public class NguiProbe : MonoBehaviour
	{
		/// <summary>
		/// Every message sent to NGUI, prefixed with its kind.
		/// </summary>
		public List<string> got = new List<string>();
		void GETStateMessage(int s) { got.Add("state " + s); }
		void ToGiveProps(string p) { got.Add("props " + p); }
		void NewVersion() { got.Add("NewVersion"); }
		void GetArenaRank(string r) { got.Add("rank " + r); }
		void GetArenaRank_PLAY(string r) { got.Add("me " + r); }
	}

	const string Settings = "YOUR-SERVER-SETTINGS-GUID", PlayerItem = "YOUR-PLAYER-ITEM-GUID";
	NguiProbe ngui;

	void Setup(string onlineCheck = "true")
	{
		EngineHost.Reset();
		ArcaletServer.Reset();
		// The settings item holds OnlineCheck, an announcement version and the Full-Advertising
		// value that the client copies to prefs.
		ArcaletServer.SetItemClass(Settings, "OnlineCheck", onlineCheck, "Announcement", "2.4", "Full-Advertising", "7");
		ngui = new GameObject("NGUI").AddComponent<NguiProbe>();
	}

	// permanentobjects as the scene holds it, started with the OnlineCheck pref and save.
	static Sample_GetAccount Boot(int pref = 1, bool saveCheck = true)
	{
		GameObject p = new GameObject("permanentobjects");
		ES2Settings settings = p.AddComponent<_00_EasySave>().settings;
		// The save and pref are set before Sample_GetAccount is added, so its start sees them.
		if (saveCheck) ES2.Save("true", "Online.js?tag=OnlineCheck", settings);
		PlayerPrefs.SetInt("OnlineCheck", pref);
		Sample_GetAccount g = p.AddComponent<Sample_GetAccount>();
		EngineHost.Run(1);
		return g;
	}

	// A later start of the app: quit, objects go, prefs and saves stay.
	Sample_GetAccount Restart(Sample_GetAccount old, bool saveCheck = true)
	{
		// Quit goes first; a new probe replaces the one that Restart cleared away.
		old.SendMessage("OnApplicationQuit");
		EngineHost.Restart();
		ngui = new GameObject("NGUI").AddComponent<NguiProbe>();
		return Boot(1, saveCheck);
	}

	/// <summary>
	/// Reads with permanentobjects' save settings, the same ones the script writes with.
	/// </summary>
	static T Saved<T>(Sample_GetAccount g, string key) { return ES2.Load<T>(key, g.GetComponent<_00_EasySave>().settings); }

	[Fact]
	public void GuestAccountLoginSettingsRetryAndPendingProps()
	{
		Setup();
		Sample_GetAccount g = Boot();
		ArcaletServer.User u = ArcaletServer.Users.Single();
		Assert.Equal(u.userid, Saved<string>(g, "ac.js?tag=Account"));
		Assert.Equal(u.passwd, Saved<string>(g, "ac.js?tag=Password"));
		Assert.Equal(7, PlayerPrefs.GetInt("Full-Advertising"));
		// Guest login, then settings: state 1, NewVersion, state 3.
		Assert.Equal(new[] { "state 1", "NewVersion", "state 3" }, ngui.got);

		// After state 900 from the server, state 2 arrives within 0.5 s and state 3 again within
		// 10 s.
		ArcaletServer.PushState(900);
		EngineHost.Run(0.5f);
		Assert.Equal("state 2", ngui.got.Last());
		EngineHost.Run(10);
		Assert.Equal("state 3", ngui.got.Last());

		// A pending Props instance is delivered on the next start, with no second account made.
		ArcaletServer.AddItemInstance(u.userid, PlayerItem, "Props", "x;money/300;");
		Restart(g);
		Assert.Single(ArcaletServer.Users);
		Assert.Equal("props x;money/300;", ngui.got.Last());

		// Retries that log in but cannot read the settings: each closes the one before it.
		ArcaletServer.ItemClasses.Remove(Settings);
		// With the settings gone, retries log in but keep failing.
		ArcaletServer.PushState(900);
		EngineHost.Run(20.5f);
		ngui.got.Clear();
		ArcaletServer.PushState(900);
		EngineHost.Run(0.1f);
		// After the log is cleared, a new drop reports only state 2.
		Assert.Equal(new[] { "state 2" }, ngui.got);
	}

	[Fact]
	public void NoOnlineWorkWhenPrefOffOrServerSaysFalse()
	{
		Setup("false");
		// Pref 0: no login and no account.
		Boot(0);
		Assert.Empty(ArcaletServer.Users);
		// Pref 1: the server's false is saved, and the next start without a saved check sends
		// nothing to NGUI.
		Sample_GetAccount g = Boot();
		Assert.Equal("false", Saved<string>(g, "Online.js?tag=OnlineCheck"));
		Restart(g, false);
		Assert.Empty(ngui.got);
	}

	[Fact]
	public void ItemsAccountUpgradeAndPrivateMessages()
	{
		Setup();
		ArcaletServer.SetItemClass(PlayerItem, "Props", "x;money/300;");
		Sample_GetAccount g = Boot();
		// NewItemInstance delivers the class's Props string; SetItemAttribute 4 rewrites the
		// instance's Props to n/0;.
		g.SendMessage("NewItemInstance");
		EngineHost.Run(0.2f);
		Assert.Equal("props x;money/300;", ngui.got.Last());
		g.SendMessage("SetItemAttribute", 4);
		EngineHost.Run(0.2f);
		Assert.Equal("n/0;", ArcaletServer.Instances.Single().attr["Props"]);

		// Upgrading the guest renames the single user to hero, saves the name and reports state 1.
		g.SendMessage("ApplicationACCID", "hero/pw1/h@x.tw");
		EngineHost.Run(0.2f);
		Assert.Equal("hero", ArcaletServer.Users.Single().userid);
		Assert.Equal("hero", Saved<string>(g, "ac.js?tag=Account"));
		Assert.Equal("state 1", ngui.got.Last());
		ArcaletServer.PushState(900);
		EngineHost.Run(10.5f);
		Assert.Equal("state 3", ngui.got.Last());

		ngui.got.Clear();
		// After three private messages, only state 3 reaches NGUI; the success and error codes go
		// to the log.
		ArcaletServer.PushMessage("dp_new:7");
		ArcaletServer.PushMessage("dp_succ:New/5");
		ArcaletServer.PushMessage("dp_err:Get/9");
		EngineHost.Run(0.2f);
		Assert.Equal(new[] { "state 3" }, ngui.got);
		Assert.Contains(EngineHost.Logs, l => l.EndsWith("new ItemID: 5"));
		Assert.Contains(EngineHost.Logs, l => l.EndsWith("Error Code: 9"));
	}

	[Fact]
	public void ArenaSeedsThenHighscoreAndLeaderboard()
	{
		Setup();
		Sample_GetAccount g = Boot(0);
		// Even with pref 0, arena seeding writes ten named scores, each from 20 to 39.
		g.SendMessage("SetItemAttribute", 5);
		g.SendMessage("GetSysAccount_Arena");
		EngineHost.Run(1);
		Assert.Equal(new[] { "Nas", "I love cats", "Rain", "zombies", "MoRoom", "GFHSHGCVX", "Hello", "Super Cat", "das", "迪亞布羅" },
			ArcaletServer.Scores.Select(s => s.note));
		Assert.All(ArcaletServer.Scores, s => Assert.InRange(s.score, 20, 39));

		g = Restart(g);
		// Best kill 45 and the name Me are saved before the leaderboard loads.
		ES2.Save(45, "Protagonist.js?tag=Highestkill", g.GetComponent<_00_EasySave>().settings);
		ES2.Save("Me", "Online.js?tag=PlayerName", g.GetComponent<_00_EasySave>().settings);
		ngui.got.Clear();
		g.SendMessage("SetItemAttribute", 5);
		g.SendMessage("LoadLeaderBoard");
		EngineHost.Run(0.2f);
		string me = ArcaletServer.Users.Last().userid;
		// Twelve lines: the first is the player's entry at index 0 with score 45; the last reports
		// the player's rank as 1.
		Assert.Equal(12, ngui.got.Count);
		Assert.Equal("rank 0;45;Me;" + me, ngui.got[0]);
		Assert.Equal("me 1", ngui.got.Last());
	}

	[Fact]
	public void ConnectButtonReachesToolboxAndEventsLog()
	{
		EngineHost.Reset();
		GameObject o = new GameObject("PlayWin");
		o.AddComponent<JSUseExample>();
		PlayWinToolbox t = o.AddComponent<PlayWinToolbox>();
		// A click and two Steps connect; disconnecting logs its event.
		EngineHost.Click(new Vector2(100, 100));
		EngineHost.Step();
		EngineHost.Step();
		Assert.True(t.connected);
		Assert.Contains("Player Connected Event received", EngineHost.Logs);
		t.DisconnectFromPlayService();
		Assert.Contains("Player Disconected Event received", EngineHost.Logs);
	}
}
