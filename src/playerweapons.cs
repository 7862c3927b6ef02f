/*
 * Loads the player's saved sword and gun prefabs, parents them under the player, and turns
 * keyboard or instruction input into melee strikes, gunfire, rolls and reloads. Start reads the
 * save settings and roll timings, then calls ReadWeapons, which takes the fire interval, magazine
 * size and reload wait from the gun's _04_Gun component. Update advances the paralysis,
 * roll-cooldown, fire-spacing and reload timers, then acts on the OpenknifeSwitch and
 * OpenFireSwitch flags by calling strike. The attacking flag is set by strike and cleared by Roll
 * or OpenPlay, and blocks new key presses while set.
 */
using UnityEngine;

[System.Serializable]
public class playerweapons : MonoBehaviour
{
	private ES2Settings settings;	
	public playeranimation animScript;
	public playercontrols controlScript;
	private GameObject sword;
	private GameObject Guns;
	private AudioClip Gun2_Fire;
	private AudioClip Gun2_Replace;
	private bool attacking;
	private int direction = 1; 		//Direction of currently firing weapon
	/// <summary>
	/// getDir writes every value here, while direction only takes values of 4 or less; the gun's
	/// magicShot receives this one.
	/// </summary>
	private int Fardirection = 1;		//Direction of all weapon
	private GameObject curWeapon;
	private bool touching; 		//We are not currently touching anything
	private float RollTime;		//Roll time
	/// <summary>
	/// Starting at 99 lets the first roll happen at once, as long as RollTime plus RollCoolingtime
	/// is below 99.
	/// </summary>
	private float RollTime_N = 99;		//Time since the last roll
	private float RollCoolingtime;	//	Roll cooldown time
	private bool DeathSwitch;
	private bool OpenFireSwitch;
	private bool OpenknifeSwitch;	
	private float ParalysisTime;
	private bool ParalysisSwitch;
	private float ParalysisTimeN;	
	private float GunsSpacing;
	/// <summary>
	/// Counts time since the last shot, and while ReWaitSwitch is set it counts time since the
	/// reload began instead.
	/// </summary>
	private float GunsSpacingTime;	
	private float MagazineNumberMAX;			//	Maximum Magazine Capacity
	private float MagazineNumber;				//	Magazine remaining stocks
	private float ReWait;			//	Magazine Reload Wait time
	private bool ReWaitSwitch;
	private GameObject NGUIGuns;			//	NGUI Switch
	private GamePool gamePool;
	/// <summary>
	/// Destroys any weapons already present before making new ones, so calling it again swaps the
	/// weapons rather than adding more.
	/// </summary>
	public virtual void ReadWeapons()
	{
		//無論有無武器,舞台上的武器先消失
		if(sword != null)Destroy(sword);
		//舞台產生武器
		string sword_NAME = ES2.Load<string>("Protagonist.js?tag=Knife", settings);
		sword = Instantiate(Resources.Load("Weapon/"+sword_NAME, typeof(GameObject))) as GameObject;
		sword.transform.parent = transform;//主角面向不同方向可能武器擋到身體
		transform.SendMessageUpwards("GetSword",sword);	//Get	Sword	Method	Left
		
		
		//無論有無武器,舞台上的武器先消失
		if(Guns != null)Destroy(Guns);
		//舞台產生武器
		string Guns_NAME = ES2.Load<string>("Protagonist.js?tag=Gun", settings);
		Debug.Log(Guns_NAME+"xxxxxxxxxxxxxxx");	
		Guns = Instantiate(Resources.Load("Weapon/"+Guns_NAME, typeof(GameObject))) as GameObject;
		Guns.transform.parent = transform;//主角面向不同方向可能武器擋到身體
		transform.SendMessageUpwards("GetGuns",Guns);
		
		Gun2_Fire = Guns.GetComponent<_04_Gun>().Gun2_Fire;
		Gun2_Replace = Guns.GetComponent<_04_Gun>().Gun2_Replace;
		
		// PlayerPrefs gives 0 for a missing key, so the volume is silent until MusicVolume has
		// been saved.
		float Volume = PlayerPrefs.GetFloat("MusicVolume");
		GetComponent<AudioSource>().volume = Volume;
		
		GunsSpacing = Guns.GetComponent<_04_Gun>().Spacing;

		int Mag = ES2.Load<int>("Protagonist.js?tag=Weapon"+Guns_NAME + "_Mag", settings);
		Vector4 MagazineNumberVector4 = Guns.GetComponent<_04_Gun>().MagazineNumber;
		// Only the x and y parts are used; for example x = 6, y = 2 and a saved Mag of 3 give 6 +
		// 2*3 = 12 rounds.
		MagazineNumberMAX = MagazineNumberVector4.x + (MagazineNumberVector4.y*Mag);
		MagazineNumber = MagazineNumberMAX;
		
		ReWait = Guns.GetComponent<_04_Gun>().ReWait;
		
		
		NGUIMagazineNumber();//Magazine Number
		
		
		NGUIGuns.SendMessage("GetGunName", Guns_NAME,SendMessageOptions.DontRequireReceiver);
		
	}
		
	public virtual void Start()
	{
		gamePool = FindObjectOfType<GamePool>();
		
		// This lookup must stay ahead of ReadWeapons, which sends the magazine count and gun name
		// to this object.
		NGUIGuns = GameObject.Find("NGUI");
		
		// Every ES2.Load here and in ReadWeapons uses these settings, so they must be read first.
		settings = transform.GetComponent<_00_EasySave>().settings;
		
		RollTime = ES2.Load<float>("Protagonist.js?tag=RollTime", settings);
		RollCoolingtime = ES2.Load<float>("Protagonist.js?tag=RollCoolingtime", settings);
		
		ReadWeapons();
	}
	public virtual void Update()
	{
		if(ParalysisSwitch==true)
		{
			// A second GetParalysis during paralysis replaces the length but keeps the elapsed
			// time already counted.
			ParalysisTimeN += Time.deltaTime*1;
			if(ParalysisTimeN >= ParalysisTime)
			{
				ParalysisSwitch=false;
				ParalysisTimeN = 0;
			}
		
		}
		// While dead or paralysed, every timer and all input below are frozen.
		if(DeathSwitch==false && ParalysisSwitch==false)
		{
			// Stops counting once a roll is ready, so the value stays near the threshold.
			if(RollTime_N < RollTime+RollCoolingtime)RollTime_N += Time.deltaTime*1;
			if(ReWaitSwitch==false)
			{	
				if(GunsSpacingTime < GunsSpacing)
				{
					GunsSpacingTime += Time.deltaTime*1;
				}
			}
			else
			{
				// After a reload the timer holds at least ReWait; for example ReWait 1.5 and
				// Spacing 0.2 leave 1.5, so the next shot fires without waiting.
				GunsSpacingTime += Time.deltaTime*1;
				if(GunsSpacingTime >= ReWait)
				{
					ReWaitSwitch=false;
					MagazineNumber = MagazineNumberMAX;
					NGUIMagazineNumber();//Magazine Number
				}
			}

			if(Input.GetKeyUp("j"))OpenknifeSwitch=false;//關閉攻擊	
			if(Input.GetKeyUp("k"))OpenFireSwitch=false;//關閉射擊
			// New presses only count when no strike is active, and each weapon flag is only set
			// while the other is clear, so the sword and the gun never run together.
			if(attacking == false)		{
				if(Input.GetKeyDown("j") && OpenFireSwitch==false)OpenknifeSwitch = true;
				if(Input.GetKeyDown("k") && OpenknifeSwitch==false)OpenFireSwitch = true;
				
				if(RollTime_N >= RollTime+RollCoolingtime && Input.GetKeyDown("space"))
				{//主動滾動
					RollTime_N = 0;
					animScript.Roll();//ANI Roll
					controlScript.Roll();
					Roll();
				}
			}
			// Runs every frame while the fire key is held, so the spacing timer alone sets the
			// rate of fire.
			if(OpenFireSwitch==true && OpenknifeSwitch==false  && DeathSwitch==false && ReWaitSwitch==false)
			{	
				
				
				if(MagazineNumber != 0)
				{
					if(GunsSpacingTime >= GunsSpacing)
					{
						GunsSpacingTime = 0;
						
						MagazineNumber -= 1;
						
						strike(3);
						
						animScript.ShootingPositions();		//ANI ShootingPositions Method	Attack
						controlScript.strike(2);
						
						NGUIMagazineNumber();//Magazine Number
					}
				}
				else
				{
					// An empty magazine starts the reload, drops a magazine object just below the
					// player and clears the fire flag, so the player must press fire again
					// afterwards.
					ReWaitSwitch = true;
					GunsSpacingTime = 0;
					NGUIGuns.SendMessage("GetReWait", ReWait);
					gamePool.PL_T0704(new Vector3(transform.position.x,transform.position.y -0.1f,transform.position.z),new Vector3(0,0,0));	//掉落彈匣
					OpenFireSwitch = false;
					GetComponent<AudioSource>().PlayOneShot(Gun2_Replace);
				}
				
				
				
			}
			if(OpenFireSwitch==false && OpenknifeSwitch==true  && DeathSwitch==false)
			{
					strike(1);//刀攻擊 (主動)
						animScript.strike(1);	//ANI Attack	Attack
						controlScript.strike(1);
			}
		}
	}
	//Paralysis
	public virtual void GetParalysis(float GP)
	{
		// Clearing both flags means a key held through paralysis has to be pressed again.
		ParalysisSwitch = true;
		ParalysisTime = GP;
		OpenFireSwitch = false;
		OpenknifeSwitch = false;
	}
	public virtual void GetDeath()//Death
	{
		// Nothing in this class clears the flag again.
		DeathSwitch = true;	
	}
		
	public virtual void NGUIMagazineNumber()//Magazine Number
	{
		Vector2 magazine;
		// Packs the current and maximum round counts into one value so a single message carries
		// both.
		magazine.x = MagazineNumber;
		magazine.y = MagazineNumberMAX;
		NGUIGuns.SendMessage("GetMagazineNumber", magazine,SendMessageOptions.DontRequireReceiver);

	}
	
	
	public virtual void GetInstruction1()	//Attack
	{
		if(OpenFireSwitch==false)	OpenknifeSwitch = true;//開啟左鍵刀功能
	}
	public virtual void GetInstruction1_Stop()	//Attack
	{
		OpenknifeSwitch = false;
	}
	public virtual void GetInstruction2()	//Fire
	{
	Debug.Log("射擊");
		if(OpenknifeSwitch==false)	OpenFireSwitch = true;//開啟右鍵射擊功能
	}
	public virtual void GetInstruction2_Stop()	//Fire
	{
		OpenFireSwitch = false;
	}
	public virtual void GetInstruction3()	//Roll
	{
			// Uses the same cooldown check as the space key but does not wait for attacking to
			// clear.
			if(DeathSwitch==false)
			{	
				if(RollTime_N >= RollTime+RollCoolingtime)
				{//主動滾動
					RollTime_N = 0;
					animScript.Roll();//ANI Roll
					controlScript.Roll();
					Roll();
				}
			}
	}

	public virtual void Roll() {	if(DeathSwitch==false)attacking = false;	}//滾動 //Roll
	
	public virtual void getDir(int dir)
	{
		// Values above 4 change only Fardirection and leave the sword's placement in useDir as it
		// was.
		if(dir <= 4)
		{	direction = dir;	}//if
		Fardirection = dir;
	}//getDir
	
	public virtual void strike(int Sk) {
		// Taken before attacking is set, so the potion step below can tell a new sword strike from
		// a held one.
		bool wasAttacking = attacking;
		attacking = true;
		// Update calls this with 1 for the sword and 3 for the gun; any other value only sets
		// attacking and runs the potion step.
		if(Sk==1)
		{
		curWeapon = sword;
		useDir();
		sword.SetActive(true);		
		sword.GetComponent<Collider>().enabled = true;
		}
		
		if(Sk==3)
		{
		curWeapon = Guns;
		Guns.SetActive(true);
		Guns.SendMessage("magicShot",Fardirection,SendMessageOptions.DontRequireReceiver);
		GetComponent<AudioSource>().PlayOneShot(Gun2_Fire);
		}
		
//////////快速恢復 (a held sword spends one per strike, not one per frame)
		if(PlayerPrefs.GetFloat("slotSet") == 4 && !(Sk == 1 && wasAttacking))
		{
			if(PlayerPrefs.GetFloat("potion") > 0)
			{
				PlayerPrefs.SetFloat("potion",PlayerPrefs.GetFloat("potion") -1);
				BroadcastMessage ("fullHealth",SendMessageOptions.DontRequireReceiver);
			}
			
			//極品藥水數量為0,依核將小道具清除
			if(PlayerPrefs.GetFloat("potion") == 0)
			{
				GameObject ResetSlot =	GameObject.Find("GUI/itemselected");
				ResetSlot.GetComponent<GUITexture>().texture = null;			
			}
		}
	}
	public virtual void OpenPlay() {		attacking = false;		}//開啟活動 //OpenPlay	
	public virtual void useDir() {
		// Sets the sword's local offset and angle for each of the four facings; any other
		// direction value leaves the last placement.
		if(direction == 1)//右邊攻擊
		{
		curWeapon.transform.localPosition = new Vector3(-1.2f, 0.435f, 0);//設定武器座標
		curWeapon.transform.localRotation = Quaternion.Euler(3.9f, -5.8f, -143);				//設定武器角度
		}
		if(direction == 2)//左邊攻擊
		{
		curWeapon.transform.localPosition = new Vector3(1.375f, -0.313f, 0);//設定武器座標
		curWeapon.transform.localRotation = Quaternion.Euler(0, 0, 90);			//設定武器角度
		}
		if(direction == 3)//上面攻擊
		{
		curWeapon.transform.localPosition = new Vector3(-0.4375f, 0.625f, 0);//設定武器座標
		curWeapon.transform.localRotation = Quaternion.Euler(0, 0, 180);		//設定武器角度
		}
		if(direction == 4)//下面攻擊
		{
		curWeapon.transform.localPosition = new Vector3(0.5f, -1.375f, 0);//設定武器座標
		curWeapon.transform.localRotation = Quaternion.Euler(0, 0, 0);//設定武器角度
		}
	}

	public virtual void Main () {
	
	}
}
