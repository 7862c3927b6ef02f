/*
 * Runs a rest-screen menu. On Start it may request an interstitial ad, restores music volume,
 * fills the money, kill and account labels from ES2 save data, and builds a level list and a list
 * of unfinished missions. ES2 calls use settings from the sibling _00_EasySave component, while
 * volume, ad frequency and one-time flags live in PlayerPrefs. Later UI callbacks change volume,
 * jump to a level, or grant money, and each writes the change to the save and to Moneytarget.
 */
using System;
using UnityEngine;

[Serializable]
public class NGUIAllRest : MonoBehaviour
{
	private void Start()
	{
		// Fat is the denominator of the ad chance below. Random.Range(0, Fat) returns 0 with
		// probability 1/Fat, so 3 gives one ad in three visits, and 0 or 1 makes it return 0 every
		// time.
		this.Fat = PlayerPrefs.GetInt("Full-Advertising");
		this.permanentobjects = GameObject.Find("permanentobjects");
		bool hasPermanent = this.permanentobjects != null;
		// The ad and B1Show messages are sent only when an object named permanentobjects exists in
		// the scene.
		if (hasPermanent)
		{
			bool showAd = UnityEngine.Random.Range(0, this.Fat) == 0;
			if (showAd)
			{
				this.permanentobjects.SendMessage("StartInterstitialAd");
			}
			this.permanentobjects.SendMessage("B1Show");
		}
		// The saved MusicVolume drives both audio sources and the CoSound slider, so they start
		// out matching.
		base.GetComponent<AudioSource>().volume = 0f;
		float musicVolume = PlayerPrefs.GetFloat("MusicVolume");
		this.gemSound = Resources.Load<AudioClip>("Sound017");
		this.PlaySound = GameObject.Find("PlaySound");
		base.GetComponent<AudioSource>().volume = musicVolume;
		this.PlaySound.GetComponent<AudioSource>().volume = musicVolume;
		this.CoSound.value = musicVolume;
		// settings must be read before the first ES2 call, because every load and save in this
		// class passes it.
		this.settings = base.transform.GetComponent<_00_EasySave>().settings;
		int value = ES2.Load<int>("Protagonist.js?tag=AllKill", this.settings);
		this.Kill.text = value.ToString();
		value = ES2.Load<int>("Protagonist.js?tag=Money", this.settings);
		this.Moneytarget.text = value.ToString();
		int storyPrompt = PlayerPrefs.GetInt("StoryPrompt");
		bool firstStory = storyPrompt == 0;
		// StoryPrompt is set to 1 on the first visit, so Storytarget is shown once.
		if (firstStory)
		{
			PlayerPrefs.SetInt("StoryPrompt", 1);
			this.Storytarget.active = true;
		}
		// HTAM is the highest level listed and HTA is the selected one. GOtoLevel writes
		// HighestLadder, which is read here as HTA.
		this.HTAM = ES2.Load<int>("Protagonist.js?tag=HighestLadderMAX", this.settings);
		this.HTA = ES2.Load<int>("Protagonist.js?tag=HighestLadder", this.settings);
		this.NG_LevelMax.text = this.HTAM.ToString();
		this.NG_LevelMax2.text = this.HTAM.ToString();
		int levelCount;
		// At most 50 items are built, numbered downward from HTAM. With HTAM 60 the list holds 60
		// to 11; with HTAM 0 it is empty.
		bool overLimit = this.HTAM > 50;
		if (overLimit)
		{
			levelCount = 50;
		}
		else
		{
			levelCount = this.HTAM;
		}
		int level = this.HTAM;
		for (int remaining = levelCount; remaining > 0; remaining--)
		{
			GameObject levelItem = UnityEngine.Object.Instantiate(Resources.Load("Level_", typeof(GameObject))) as GameObject;
			levelItem.transform.parent = this.CreateTarget.transform;
			levelItem.SendMessageUpwards("GetLevelNumber", level.ToString());
			levelItem.transform.localScale = new Vector3(1f, 1f, 1f);
			levelItem.transform.localPosition = new Vector3(0f, 0f, 0f);
			// Frame is reparented under the item whose number equals HTA. If HTA falls outside the
			// built range, Frame keeps its previous parent.
			bool isCurrent = level == this.HTA;
			if (isCurrent)
			{
				this.Frame.transform.parent = levelItem.transform;
			}
			level--;
		}
		// The grids and panels are enabled or toggled only after all children exist, so they
		// refresh with them. Zeroing Frame's local position centres it on its new parent item.
		this.UpdateCreateTarget.enabled = true;
		this.NG_Level.active = false;
		this.NG_Level.active = true;
		this.Frame.transform.localPosition = new Vector3(0f, 0f, 0f);
		this.Frame.active = false;
		this.Frame.active = true;
		this.NG_Level.active = false;
		bool checkMissions = true;
		bool missionsReady = false;
		int allKill = ES2.Load<int>("Protagonist.js?tag=AllKill", this.settings);
		missionsReady = true;
		if (missionsReady)
		{
			// Only missions 1 to 4 are spawned here. Mission 5 is rewarded through
			// ShowMimezaTask.
			for (int j = 1; j < 5; j++)
			{
				if (checkMissions)
				{
					int missionState = ES2.Load<int>("Protagonist.js?tag=MissionSuccess" + j.ToString(), this.settings);
					bool notDone = missionState == 0;
					if (notDone)
					{
						GameObject task = UnityEngine.Object.Instantiate(Resources.Load("PlayersTask_" + j.ToString(), typeof(GameObject))) as GameObject;
						task.transform.parent = this.MissionCreateTarget.transform;
						task.transform.localScale = new Vector3(1f, 1f, 1f);
						task.transform.localPosition = new Vector3(0f, 0f, 0f);
					}
					else
					{
						// A finished mission 1 or 2 is reset to 0 with a 1 in 10 chance, because
						// Range(1, 11) yields 1 to 10. Missions 3 and 4 stay done.
						bool resetMission = j <= 2 && UnityEngine.Random.Range(1, 11) == 1;
						if (resetMission)
						{
							ES2.Save<int>(0, "Protagonist.js?tag=MissionSuccess" + j.ToString(), this.settings);
						}
					}
				}
			}
		}
		this.MissionUpdateCreateTarget.enabled = true;
		this.NG_PlayersTask.active = false;
		this.NG_PlayersTask.active = true;
		int account = PlayerPrefs.GetInt("Account");
		bool hasAccount = account != 0;
		if (hasAccount)
		{
			this.ACID.text = ES2.Load<string>("ac.js?tag=Account", this.settings);
		}
		allKill = ES2.Load<int>("Protagonist.js?tag=AllKill", this.settings);
		bool active = true;
		// Achievements 1 to 5 that are still 0 in PlayerPrefs are compared with kill thresholds
		// 100, 500, 1000, 2000 and 5000. For example, 750 kills meets achievements 1 and 2.
		for (int k = 1; k <= 5; k++)
		{
			Debug.Log("檢查成就中" + k);
			int achievement = PlayerPrefs.GetInt("Achievement" + k);
			bool notReached = achievement == 0;
			if (notReached)
			{
				switch (k)
				{
					case 1:
					{
						bool enough = allKill >= 100;
						if (enough)
						{
							active = true;
						}
						else
						{
							active = false;
						}
						break;
					}
					case 2:
					{
						bool enough = allKill >= 500;
						if (enough)
						{
							active = true;
						}
						else
						{
							active = false;
						}
						break;
					}
					case 3:
					{
						bool enough = allKill >= 1000;
						if (enough)
						{
							active = true;
						}
						else
						{
							active = false;
						}
						break;
					}
					case 4:
					{
						bool enough = allKill >= 2000;
						if (enough)
						{
							active = true;
						}
						else
						{
							active = false;
						}
						break;
					}
					case 5:
					{
						bool enough = allKill >= 5000;
						if (enough)
						{
							active = true;
						}
						else
						{
							active = false;
						}
						break;
					}
				}
			}
		}
	}

	/// <summary>
	/// Both OPEN_ callbacks hide the banner through permanentobjects, which Start must have found.
	/// </summary>
	public void OPEN_Mimeza()
	{
		this.permanentobjects.SendMessage("B1Hide");
	}

	public void OPEN_BaHa()
	{
		this.permanentobjects.SendMessage("B1Hide");
	}

	/// <summary>
	/// Stores the value and applies it to both audio sources; the CoSound slider is not changed
	/// here.
	/// </summary>
	public void SoundControl(float Music)
	{
		PlayerPrefs.SetFloat("MusicVolume", Music);
		base.GetComponent<AudioSource>().volume = Music;
		this.PlaySound.GetComponent<AudioSource>().volume = Music;
	}

	public void GetPlaySound()
	{
		this.PlaySound.GetComponent<AudioSource>().PlayOneShot(this.gemSound);
	}

	private void Update()
	{
	}

	/// <summary>
	/// GTL must be an integer string, or int.Parse throws before anything is saved. The number
	/// becomes HighestLadder, which Start later reads as the selected level.
	/// </summary>
	public void GOtoLevel(string GTL)
	{
		bool hasPermanent = this.permanentobjects != null;
		if (hasPermanent)
		{
			this.permanentobjects.SendMessage("B1Hide");
		}
		ES2.Save<int>(int.Parse(GTL), "Protagonist.js?tag=HighestLadder", this.settings);
		Debug.Log("接收到傳送至關卡" + GTL);
		Application.LoadLevel("C01");
	}

	public void MissionSuccess(int MS)
	{
		// Each mission pays 500 once: the flag is checked first and set to 1 afterward, so a
		// repeat call adds nothing. With 1200 saved, completing mission 3 saves 1700. An MS
		// outside 1 to 5 pays nothing but is still flagged.
		int missionState = ES2.Load<int>("Protagonist.js?tag=MissionSuccess" + MS, this.settings);
		bool notDone = missionState == 0;
		if (notDone)
		{
			switch (MS)
			{
				case 1:
				{
					int money = ES2.Load<int>("Protagonist.js?tag=Money", this.settings);
					money += 500;
					ES2.Save<int>(money, "Protagonist.js?tag=Money", this.settings);
					this.Moneytarget.text = money.ToString();
					break;
				}
				case 2:
				{
					int money = ES2.Load<int>("Protagonist.js?tag=Money", this.settings);
					money += 500;
					ES2.Save<int>(money, "Protagonist.js?tag=Money", this.settings);
					this.Moneytarget.text = money.ToString();
					break;
				}
				case 3:
				{
					int money = ES2.Load<int>("Protagonist.js?tag=Money", this.settings);
					money += 500;
					ES2.Save<int>(money, "Protagonist.js?tag=Money", this.settings);
					this.Moneytarget.text = money.ToString();
					break;
				}
				case 4:
				{
					int money = ES2.Load<int>("Protagonist.js?tag=Money", this.settings);
					money += 500;
					ES2.Save<int>(money, "Protagonist.js?tag=Money", this.settings);
					this.Moneytarget.text = money.ToString();
					break;
				}
				case 5:
				{
					int money = ES2.Load<int>("Protagonist.js?tag=Money", this.settings);
					money += 500;
					ES2.Save<int>(money, "Protagonist.js?tag=Money", this.settings);
					this.Moneytarget.text = money.ToString();
					break;
				}
			}
			ES2.Save<int>(1, "Protagonist.js?tag=MissionSuccess" + MS, this.settings);
		}
	}

	/// <summary>
	/// Grants mission 5, hiding the banner first when permanentobjects exists.
	/// </summary>
	private void ShowMimezaTask()
	{
		bool hasPermanent = this.permanentobjects != null;
		if (hasPermanent)
		{
			this.permanentobjects.SendMessage("B1Hide");
		}
		this.MissionSuccess(5);
	}

	private void ToGiveProps(string TGP)
	{
		// TGP is a ';'-separated list whose first segment is skipped, and each later segment is
		// 'name/amount'. For 'x;money/250;key/3', money rises by 250 and the key entry is only
		// logged.
		string[] parts = TGP.Split(";"[0]);
		for (int i = 1; i < parts.Length; i++)
		{
			string[] pair = parts[i].Split("/"[0]);
			bool isMoney = pair[0] == "money";
			if (isMoney)
			{
				int money = ES2.Load<int>("Protagonist.js?tag=Money", this.settings);
				money += int.Parse(pair[1]);
				ES2.Save<int>(money, "Protagonist.js?tag=Money", this.settings);
				this.Moneytarget.text = money.ToString();
				Debug.Log("給予金錢" + int.Parse(pair[1]));
			}
			else
			{
				Debug.Log("給予道具");
			}
		}
		this.permanentobjects.SendMessageUpwards("SetItemAttribute", 4);
	}

	private ES2Settings settings;

	public UILabel Moneytarget;

	public GameObject Storytarget;

	public GameObject Task;

	public UILabel NG_LevelMax;

	public UILabel NG_LevelMax2;

	public GameObject NG_Level;

	public UIGrid UpdateCreateTarget;

	public GameObject CreateTarget;

	public GameObject Frame;

	public UIScrollBar ScrollBar;

	private int HTAM;

	private int HTA;

	private bool ScrollBarSwitch = true;

	private float Tac;

	public UILabel Kill;

	public UISlider CoSound;

	private GameObject PlaySound;

	private AudioClip gemSound;

	/// <summary>
	/// Found by name in Start and may be null; it receives the ad and banner messages.
	/// </summary>
	private GameObject permanentobjects;

	private int Fat;

	public GameObject MissionCreateTarget;

	public UIGrid MissionUpdateCreateTarget;

	public GameObject NG_PlayersTask;

	public UILabel ACID;
}
