using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The floor's enemies, on the object named "Enemy": a spawn zone (_02_GenMonster) the player enters
/// spawns its monsters once at the floor's level; kills go into the save; when every zone has spawned
/// and none of their monsters is left, the floor is done and the player settles.
/// </summary>
public class EnemyAI : MonoBehaviour {
	public string[] MonsterName;	// the monsters a zone spawns, in turn (names in the pool)
	public int MonsterNumber = 6;	// how many a zone spawns
	ES2Settings settings;
	int Floor;
	int Kill;	// this floor's kills
	int Spawned;
	float FPS = 60;
	Object[] Zones;
	List<GameObject> ZoneDone = new List<GameObject>();
	bool FloorSwitch;

	public virtual void Start() {
		settings = GetComponent<_00_EasySave>().settings;
		Floor = ES2.Load<int>("Protagonist.js?tag=HighestLadder", settings);
		Zones = FindObjectsOfType(typeof(_02_GenMonster));
		GameObject.Find("NGUI").SendMessage("GetFloor", Floor);
	}

	// The HUD's frame rate; under 30 a zone spawns half as many.
	public virtual void GetFPS(float GF) {
		FPS = GF;
	}

	public virtual void ReturnPlayPos(GameObject zone) {
		if(ZoneDone.Contains(zone)) return;
		ZoneDone.Add(zone);
		int n = FPS < 30 ? MonsterNumber / 2 : MonsterNumber;
		zone.SendMessage("GetLevelLevel", Floor);
		for(int i = 0; i < n; i++)
			zone.SendMessage("GetStudentsblame", MonsterName[i % MonsterName.Length]);
		Spawned += n;
		FloorEnd();
	}

	public virtual void ReturnKill() {
		ES2.Save<int>(ES2.Load<int>("Protagonist.js?tag=AllKill", settings) + 1, "Protagonist.js?tag=AllKill", settings);
		Kill++;
		FloorEnd();
	}

	void FloorEnd() {
		if(FloorSwitch || ZoneDone.Count < Zones.Length || Kill < Spawned) return;
		FloorSwitch = true;
		ES2.Save<int>(Floor + 1, "Protagonist.js?tag=HighestLadder", settings);
		if(Floor >= ES2.Load<int>("Protagonist.js?tag=HighestLadderMAX", settings))
			ES2.Save<int>(Floor + 1, "Protagonist.js?tag=HighestLadderMAX", settings);
		// Highestkill is first saved here, so a first floor has nothing to read.
		int best = 0;
		try { best = ES2.Load<int>("Protagonist.js?tag=Highestkill", settings); } catch(System.Exception) {}
		if(Kill > best) ES2.Save<int>(Kill, "Protagonist.js?tag=Highestkill", settings);
		GameObject.Find("Player").SendMessage("SetSettlement", 1);
	}
}
