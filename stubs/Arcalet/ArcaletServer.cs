// Stand-in for the Arcalet game server: accounts, logins, item classes and instances, leaderboards,
// held in memory for the run. Replies reach the client's callbacks on a later frame, as a network
// reply would. The host (tests, example) sets item classes and instances and pushes messages and states.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static class ArcaletServer
{
	// Error codes the stand-in answers with; 0 is success.
	public const int NotLoggedIn = 1, BadLogin = 2, NotFound = 3, Taken = 4, BadValue = 5;

	public class User { public string userid, passwd, mail; }
	public class Instance { public int id; public string guid; public User owner; public Dictionary<string, string> attr; }
	public class Score { public string board; public User user; public long score; public string note; }

	public static List<User> Users = new List<User>();
	public static Dictionary<string, Dictionary<string, string>> ItemClasses = new Dictionary<string, Dictionary<string, string>>();
	public static List<Instance> Instances = new List<Instance>();
	public static List<Score> Scores = new List<Score>();
	// What the games sent to the service (Send, and SendOnClose when they close).
	public static List<string> Sent = new List<string>();
	internal static List<ArcaletGame> Live = new List<ArcaletGame>();
	static List<Action> pending = new List<Action>();
	static ArcaletPump pump;
	static int lastId;

	public static void Reset()
	{
		Users.Clear(); ItemClasses.Clear(); Instances.Clear(); Scores.Clear(); Sent.Clear(); Live.Clear(); pending.Clear();
	}

	/// <summary>Sets an item class's attributes: name, value, name, value...</summary>
	public static void SetItemClass(string guid, params string[] attr) { ItemClasses[guid] = Pairs(attr); }

	/// <summary>Gives a user an instance of an item class with the attributes name, value...; returns its id.</summary>
	public static int AddItemInstance(string userid, string guid, params string[] attr)
	{
		return AddInstance(Users.First(u => u.userid == userid), guid, Pairs(attr));
	}

	/// <summary>A private message to every logged-in game.</summary>
	public static void PushMessage(string msg, int delay = 0)
	{
		foreach (ArcaletGame g in Live.ToArray()) Later(() => { if (g.onPrivateMessageIn != null) g.onPrivateMessageIn(msg, delay, g); });
	}

	/// <summary>A state change (900 and above: the connection dropped) to every logged-in game.</summary>
	public static void PushState(int state, int code = 0)
	{
		foreach (ArcaletGame g in Live.ToArray()) Later(() => { if (g.onStateChanged != null) g.onStateChanged(state, code, g); });
	}

	internal static int AddInstance(User owner, string guid, Dictionary<string, string> attr)
	{
		Instances.Add(new Instance { id = ++lastId, guid = guid, owner = owner, attr = attr });
		return lastId;
	}

	internal static string NewId() { return (++lastId).ToString(); }

	internal static List<Hashtable> AttrList(Dictionary<string, string> attr)
	{
		return attr.Select(a => new Hashtable { { "name", a.Key }, { "value", a.Value } }).ToList();
	}

	internal static List<Score> Board(string guid, int board)
	{
		return Scores.Where(s => s.board == guid + "/" + board).OrderByDescending(s => s.score).ToList();
	}

	static Dictionary<string, string> Pairs(string[] attr)
	{
		Dictionary<string, string> d = new Dictionary<string, string>();
		for (int i = 0; i + 1 < attr.Length; i += 2) d[attr[i]] = attr[i + 1];
		return d;
	}

	/// <summary>Queues a reply for the next frame; a client object (kept across scenes) delivers it.
	/// When the engine was reset, the replies still queued for the old run are dropped.</summary>
	internal static void Later(Action reply)
	{
		if (pump == null)
		{
			pending.Clear();
			GameObject go = new GameObject("ArcaletClient");
			UnityEngine.Object.DontDestroyOnLoad(go);
			pump = go.AddComponent<ArcaletPump>();
		}
		pending.Add(reply);
	}

	internal static void Deliver()
	{
		Action[] now = pending.ToArray();
		pending.Clear();
		foreach (Action reply in now) reply();
	}
}

public class ArcaletPump : MonoBehaviour
{
	void Update() { ArcaletServer.Deliver(); }
}
