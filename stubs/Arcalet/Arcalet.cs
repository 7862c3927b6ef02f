// Stand-in for the Arcalet game client: the session (ArcaletGame) that logs a user in, sends to the
// service and gets private messages and state changes, and the requests (ArcaletSystem, ArcaletItem,
// ArcaletScore). All are answered by the in-memory ArcaletServer: a request acts at once and its
// callback runs on a later frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public delegate void ArcaletCallback(int code, object data, object token);
public delegate void ArcaletCodeCallback(int code, object token);

public class ArcaletGame : IDisposable
{
	public Action<string, int, ArcaletGame> onPrivateMessageIn;
	public Action<int, ArcaletGame> onCompletion;
	public Action<int, int, ArcaletGame> onStateChanged;
	public int poid;
	internal ArcaletServer.User user;
	static int lastPoid;
	string userid, passwd, onClose;

	public ArcaletGame(string userid, string passwd, string gguid, string sguid, byte[] certificate)
	{
		this.userid = userid;
		this.passwd = passwd;
	}

	/// <summary>Logs in a known user with its password: code 0 and a poid, else BadLogin.</summary>
	public void STALaunch()
	{
		user = ArcaletServer.Users.FirstOrDefault(u => u.userid == userid && u.passwd == passwd);
		int code = user == null ? ArcaletServer.BadLogin : 0;
		if (user != null)
		{
			poid = ++lastPoid;
			ArcaletServer.Live.Add(this);
		}
		ArcaletServer.Later(() => { if (onCompletion != null) onCompletion(code, this); });
	}

	public void Send(string msg)
	{
		if (user != null) ArcaletServer.Sent.Add(msg);
	}

	/// <summary>The message the service gets when this session closes.</summary>
	public void SendOnClose(string msg) { onClose = msg; }

	public void Dispose()
	{
		if (user != null && onClose != null) ArcaletServer.Sent.Add(onClose);
		user = null;
		ArcaletServer.Live.Remove(this);
	}
}

public static class ArcaletSystem
{
	/// <summary>Readies the client for the engine; the stand-in needs nothing.</summary>
	public static void UnityEnvironment() { }

	/// <summary>Makes a new user with a password; data is a Hashtable with userid and passwd.</summary>
	public static void ApplyNewUser(string gguid, byte[] certificate, ArcaletCallback cb, object token)
	{
		ArcaletServer.User u = new ArcaletServer.User { userid = "guest" + ArcaletServer.NewId(), passwd = System.Guid.NewGuid().ToString("N").Substring(0, 8) };
		ArcaletServer.Users.Add(u);
		Hashtable data = new Hashtable { { "userid", u.userid }, { "passwd", u.passwd } };
		ArcaletServer.Later(() => cb(0, data, token));
	}

	/// <summary>Changes the logged-in user's id, password and mail.</summary>
	public static void UpgradeUser(ArcaletGame game, string userid, string passwd, string mail, ArcaletCodeCallback cb, object token)
	{
		ArcaletServer.User u = game == null ? null : game.user;
		int code = u == null ? ArcaletServer.NotLoggedIn
			: string.IsNullOrEmpty(userid) || string.IsNullOrEmpty(passwd) ? ArcaletServer.BadValue
			: ArcaletServer.Users.Any(o => o != u && o.userid == userid) ? ArcaletServer.Taken : 0;
		if (code == 0)
		{
			u.userid = userid;
			u.passwd = passwd;
			u.mail = mail;
		}
		ArcaletServer.Later(() => cb(code, token));
	}
}

public static class ArcaletItem
{
	/// <summary>data: a List of one Hashtable whose attr is the class's name/value list.</summary>
	public static void GetItemClass(ArcaletGame game, string guid, ArcaletCallback cb, object token)
	{
		Dictionary<string, string> attr;
		int code = game == null || game.user == null ? ArcaletServer.NotLoggedIn
			: ArcaletServer.ItemClasses.TryGetValue(guid, out attr) ? 0 : ArcaletServer.NotFound;
		object data = code != 0 ? null : new List<Hashtable> { new Hashtable { { "guid", guid }, { "attr", ArcaletServer.AttrList(ArcaletServer.ItemClasses[guid]) } } };
		ArcaletServer.Later(() => cb(code, data, token));
	}

	/// <summary>A new instance of the class for the user, starting with the class's attributes; data is its id.</summary>
	public static void NewItemInstance(ArcaletGame game, string guid, ArcaletCallback cb, object token)
	{
		Dictionary<string, string> attr;
		int code = game == null || game.user == null ? ArcaletServer.NotLoggedIn
			: ArcaletServer.ItemClasses.TryGetValue(guid, out attr) ? 0 : ArcaletServer.NotFound;
		object data = code != 0 ? null : (object)ArcaletServer.AddInstance(game.user, guid, new Dictionary<string, string>(ArcaletServer.ItemClasses[guid]));
		ArcaletServer.Later(() => cb(code, data, token));
	}

	/// <summary>data: the user's instances of the class, each a Hashtable with id and (withAttr) attr; NotFound if none.</summary>
	public static void GetItemInstance(ArcaletGame game, string guid, bool withAttr, ArcaletCallback cb, object token)
	{
		List<Hashtable> items = game == null || game.user == null ? null : ArcaletServer.Instances
			.Where(i => i.owner == game.user && i.guid == guid)
			.Select(i => withAttr ? new Hashtable { { "id", i.id }, { "attr", ArcaletServer.AttrList(i.attr) } } : new Hashtable { { "id", i.id } }).ToList();
		int code = items == null ? ArcaletServer.NotLoggedIn : items.Count == 0 ? ArcaletServer.NotFound : 0;
		ArcaletServer.Later(() => cb(code, code == 0 ? items : null, token));
	}

	/// <summary>Sets one attribute of the user's instance id.</summary>
	public static void SetItemInstanceAttribute(ArcaletGame game, string guid, int id, string name, string value, ArcaletCodeCallback cb, object token)
	{
		ArcaletServer.Instance inst = game == null || game.user == null ? null
			: ArcaletServer.Instances.FirstOrDefault(i => i.id == id && i.guid == guid && i.owner == game.user);
		int code = game == null || game.user == null ? ArcaletServer.NotLoggedIn : inst == null ? ArcaletServer.NotFound : 0;
		if (code == 0) inst.attr[name] = value;
		ArcaletServer.Later(() => cb(code, token));
	}
}

public static class ArcaletScore
{
	public static void CommitLeaderBoard(ArcaletGame game, string guid, int board, string score, ArcaletCodeCallback cb, object token)
	{
		CommitLeaderBoard(game, guid, board, score, string.Empty, cb, token);
	}

	/// <summary>Keeps the user's latest score and note on the board.</summary>
	public static void CommitLeaderBoard(ArcaletGame game, string guid, int board, string score, string note, ArcaletCodeCallback cb, object token)
	{
		long value;
		bool number = long.TryParse(score, out value);
		int code = game == null || game.user == null ? ArcaletServer.NotLoggedIn : number ? 0 : ArcaletServer.BadValue;
		if (code == 0)
		{
			string key = guid + "/" + board;
			ArcaletServer.Scores.RemoveAll(s => s.board == key && s.user == game.user);
			ArcaletServer.Scores.Add(new ArcaletServer.Score { board = key, user = game.user, score = value, note = note });
		}
		ArcaletServer.Later(() => cb(code, token));
	}

	/// <summary>data: rows with score, note and userid, best first; count 0 lists all.</summary>
	public static void GetLeaderBoard(ArcaletGame game, string guid, int board, int count, ArcaletCallback cb, object token)
	{
		int code = game == null || game.user == null ? ArcaletServer.NotLoggedIn : 0;
		object data = code != 0 ? null : ArcaletServer.Board(guid, board).Take(count > 0 ? count : int.MaxValue)
			.Select(s => new Hashtable { { "score", s.score }, { "note", s.note }, { "userid", s.user.userid } }).ToList();
		ArcaletServer.Later(() => cb(code, data, token));
	}

	/// <summary>data: the user's place on the board, 1 for the best.</summary>
	public static void GetPlayerRank(ArcaletGame game, string guid, int board, ArcaletCallback cb, object token)
	{
		int place = game == null || game.user == null ? 0 : ArcaletServer.Board(guid, board).FindIndex(s => s.user == game.user) + 1;
		int code = game == null || game.user == null ? ArcaletServer.NotLoggedIn : place == 0 ? ArcaletServer.NotFound : 0;
		ArcaletServer.Later(() => cb(code, place, token));
	}
}
