// SKELETON
using System;
using System.Collections;
using System.Collections.Generic;

public delegate void ArcaletCallback(int code, object data, object token);
public delegate void ArcaletCodeCallback(int code, object token);

public class ArcaletGame {
	public event Action<int, ArcaletGame> onCompletion;
	public event Action<string, int, ArcaletGame> onPrivateMessageIn;
	public Action<int, int, ArcaletGame> onStateChanged;
	public int poid;
	public ArcaletGame(string username, string password, string gguid, string sguid, byte[] certificate) {}
	public void STALaunch() {}
	public void Dispose() {}
	public void Send(string msg) {}
	public void SendOnClose(string msg) {}
}
public static class ArcaletSystem {
	public static void UnityEnvironment() {}
	public static void ApplyNewUser(string gguid, byte[] certificate, ArcaletCallback cb, object token) {}
	public static void UpgradeUser(ArcaletGame ag, string user, string pw, string mail, ArcaletCodeCallback cb, object token) {}
}
public static class ArcaletItem {
	public static void NewItemInstance(ArcaletGame ag, string iguid, ArcaletCallback cb, object token) {}
	public static void GetItemInstance(ArcaletGame ag, string iguid, bool all, ArcaletCallback cb, object token) {}
	public static void GetItemClass(ArcaletGame ag, string iguid, ArcaletCallback cb, object token) {}
	public static void SetItemInstanceAttribute(ArcaletGame ag, string iguid, int id, string name, string value, ArcaletCodeCallback cb, object token) {}
}
public static class ArcaletScore {
	public static void GetPlayerRank(ArcaletGame ag, string board, int kind, ArcaletCallback cb, object token) {}
	public static void CommitLeaderBoard(ArcaletGame ag, string board, int kind, string score, ArcaletCodeCallback cb, object token) {}
	public static void CommitLeaderBoard(ArcaletGame ag, string board, int kind, string score, string note, ArcaletCodeCallback cb, object token) {}
	public static void GetLeaderBoard(ArcaletGame ag, string board, int kind, int from, ArcaletCallback cb, object token) {}
}
