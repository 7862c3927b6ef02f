using UnityEngine;

// 主角血量: full from the saved HP; enemies, their shots and blasts hurt it through GetInjured.
public class playerhp : MonoBehaviour {
	ES2Settings settings;
	float HPMAX;
	float HP;
	bool DeathSwitch;
	void Start() {
		settings = transform.GetComponent<_00_EasySave>().settings;
		HPMAX = ES2.Load<float>("Protagonist.js?tag=HP", settings);
		HP = HPMAX;
	}

	public void GetInjured(float GI) {
		if(DeathSwitch) return;
		HP = Mathf.Max(HP - GI, 0);
		GameObject.Find("Main Camera").SendMessage("GetHPLight", HP / HPMAX);
		SendMessage("GetBackSprint");
		if(HP <= 0) {
			DeathSwitch = true;
			SendMessage("GetDeath");
			SendMessage("SetSettlement", 1);
		}
	}
}
