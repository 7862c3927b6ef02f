/*
 * Counts gems the player touches and banks them into saved money at settlement. Each gem adds 2 to
 * money, which starts at 276, and 1 to moneyN, which is sent to the object named NGUI.
 * SetSettlement(1) also loads scene B01 after 1.2 seconds.
 */
using UnityEngine;

public class playercurrency : MonoBehaviour {
	ES2Settings settings;
	public AudioClip gemSound;	
	int moneyN;
	int money = 276;
	GameObject NGUIGuns;
	GamePool gamePool;
	bool isGround;
	
	bool ReturnSwitch; // 结算开关
	float ReturnTime; // 结束时间
	void Start() {
		settings = transform.GetComponent<_00_EasySave>().settings;
		gamePool = FindObjectOfType<GamePool>();
		NGUIGuns = GameObject.Find("NGUI");
		
		float MusicVolume = PlayerPrefs.GetFloat("MusicVolume");
		GetComponent<AudioSource>().volume = MusicVolume;
	}
	
	void OnTriggerEnter(Collider other) {
		if(other.tag != null && other.gameObject.tag == "gem"){
			if((other.transform.localPosition - transform.position).sqrMagnitude <= 85){
				GetComponent<AudioSource>().PlayOneShot(gemSound);
				money += 2;
				moneyN += 1;
				NGUIGuns.SendMessage("GetMoney", moneyN);
				gamePool.PL_GamePool(other.gameObject, "Money");
			}
		}
	}
	
	void Update() {
		if(ReturnSwitch == true) {
			ReturnTime += Time.deltaTime * 1;
			if(ReturnTime >= 1.2f) {
				Application.LoadLevel("B01");// 加载结算场景
			}
		}
	}

	public void SetSettlement(int SSl) {
		int Money = ES2.Load<int>("Protagonist.js?tag=Money", settings);
		// Five gems make money 286, so (286 - 276) / 2 adds 5 to the saved total.
		Money = Money + (money - 276) / 2;
		ES2.Save<int>(Money, "Protagonist.js?tag=Money", settings);
		
		money = 276;

		if(SSl == 1) {
			ReturnSwitch = true;
		}
	}
}
