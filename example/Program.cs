// The example host: does what the Unity player would do for these scripts and no more. It builds each
// scene's objects as the scene would hold them, steps frames and prints the log and each scene change.
using System;
using UnityEngine;

public static class Program
{
	public static void Main()
	{
		EngineHost.Reset();
		EngineHost.SceneLoaded = Build;
		// The boot scene: one object with the save settings and the loader.
		var boot = new GameObject("Loader");
		boot.AddComponent<_00_EasySave>();
		boot.AddComponent<loader>();
		RunUntil("B01", 5);
		Console.WriteLine("[example] reached " + Application.loadedLevelName);
	}

	static void RunUntil(string level, float seconds)
	{
		for (float t = 0; t < seconds && Application.loadedLevelName != level; t += 0.02f) EngineHost.Step();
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
	}
}
