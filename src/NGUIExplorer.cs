/*
 * Drives the in-game NGUI display. Start reads the saved roll cooldown and music volume. Update
 * advances the roll and reload gauges and measures FPS. The other methods set labels, sprites and
 * sliders from values passed in, broadcast pause and store the volume. Roll and reload each work
 * as a switch plus an elapsed-time counter, and Update fills the gauge until the set duration
 * passes.
 */
using UnityEngine;
 
public class NGUIExplorer : MonoBehaviour {
	//オブジェ
	//オリジナル
	public UILabel NG_Label;
	//Easy Save Settings
	public ES2Settings settings;
	//Sprite選択Team
	public UISprite GunTextures;
	//ロール冷却チャートチェック
	private UISlider RollButton;
	    
	//ロール冷却時間
	private float RollCoolingtime;
	private float RollTime_N;
	private bool Rollswitch = false;
	    
	//Slider Magazine
	public UILabel NG_MagazineN;

	public UISlider NG_Gun;
    public UISlider NG_Magazine;
     

    public UILabel Money;
    
    //RELOAD
    private float ReWaitTime;
    private float ReWaitTimeN;
	private bool ReWaitswitch = false;
	
	//FPS
	private int   i_Frames = 0;
	private float   f_LastInterval;
	private float FPS;
	private float OldFPS;
	private float f_UpdateInterval = 0.5f;
	//FPS Label
	public UILabel FPS_Label;
	private bool FPSSwitch = true;
	
	//ForClassFunction
	public EnemyAI SetEnemyAI;
	
	
	//サウンドボタン変数
	private GameObject PlaySound;
	private bool FD = true;
	
	//ギアーサウンド
	private AudioClip gemSound;
	
	void Start(){
		Application.targetFrameRate = 60;
		
 		// Settings come from the _00_EasySave component on this same object, so that component
 		// must be present before the ES2 load below.
 		settings = transform.GetComponent<_00_EasySave>().settings;
 		
		//ロール冷却時間
		RollCoolingtime = ES2.Load<float>("Protagonist.js?tag=RollCoolingtime",settings);
		
		//SE音量の読み込み
		float MusicNum = PlayerPrefs.GetFloat("MusicVolume");
 		
		//リソースをロードしてaudioClipにAssign
		gemSound = Resources.Load("Sound017") as AudioClip;
 		
 		//サウンドボタン
		PlaySound = GameObject.Find("PlaySound");
		// PlayerPrefs.GetFloat returns 0 when the key has never been saved, so both sources start
		// silent until SoundControl stores a volume.
		PlaySound.GetComponent<AudioSource>().volume = MusicNum;
		
		
		
		transform.GetComponent<AudioSource>().volume = MusicNum *0.5f;
		
	}
	
	void Update () {
		
		//ロール冷却
		if(Rollswitch){
			//１秒
			RollTime_N += Time.deltaTime * 1f;
			//オブジェ表示
			RollButton.sliderValue = RollTime_N / RollCoolingtime;
								
			// Example: with a 3 s cooldown the gauge reads 0.5 after 1.5 s. Once 3 s pass, the
			// switch clears and the gauge empties, so GetRoll can start a new cooldown.
			if(RollTime_N >= RollCoolingtime ){
			   	Rollswitch = false;
			    RollTime_N = 0;
			    RollButton.sliderValue = 0;
			}
 		    
		}
		
		
		//ReLoad
		if(ReWaitswitch){
			//１秒
			ReWaitTimeN += Time.deltaTime * 1f;
			//オブジェ表示
			NG_Gun.sliderValue = ReWaitTimeN / ReWaitTime;
								
			// Same fill pattern as the roll gauge: GetReWait(2) fills the gun slider over 2 s and
			// then empties it.
			if(ReWaitTimeN >= ReWaitTime ){
			   	ReWaitswitch = false;
 			    NG_Gun.sliderValue = 0;
			}
 		    
		}
		
		
		
		//FPSの計測
        ++i_Frames;
        if (Time.realtimeSinceStartup > f_LastInterval + f_UpdateInterval){
            // Example: 31 frames over 0.52 s of real time gives about 59.6, which is rounded to 60
            // below.
            FPS = i_Frames / (Time.realtimeSinceStartup - f_LastInterval);
            i_Frames = 0;
            f_LastInterval = Time.realtimeSinceStartup;
            
            FPS = Mathf.Round(FPS);
            // The label and EnemyAI.GetFPS are updated only when the rounded value changes, not on
            // every sample.
            if(OldFPS != FPS){
            	OldFPS = FPS;
		        //Class Function　
		        FPS_Label.text = "FPS:"+FPS;
		        
		        SetEnemyAI.GetFPS(FPS);
	    	}
        }
	}
	
	public void ONOFF_FPS(){
		if(FPSSwitch){
			FPSSwitch = false;
		}else{
			FPSSwitch = true;
		}
	}
	
	//------------Floor------------------
	 void GetFloor(int GF){
 		NG_Label.text = GF.ToString();
	 }
	
	//------------銃名前------------------
	void GetGunName(string GMN){
		// Example: "TB_04" shows sprite "TB_04_B" and sets the width to 60; other names keep the
		// current width.
		GunTextures.spriteName = GMN + "_B";
		
		if(GMN == "TB_01" || GMN == "TB_04" || GMN == "TB_07" || GMN == "TB_10" || GMN == "TB_13"){
			GunTextures.width = 60;
		}
 	}
 	
 	//リロード待ち
 	//------------銃-----------------
	void GetReWait(float GMN){
		   ReWaitTime = GMN;
		   ReWaitTimeN = 0;
		   ReWaitswitch = true;
 	}
 	
 	//------------銃-----------------
	void GetMagazineNumber(Vector2 GMN){
		// Example: (12, 30) shows "12/30" and sets the slider to 0.4.
		NG_MagazineN.text = GMN.x+"/"+GMN.y;
		NG_Magazine.sliderValue = GMN.x / GMN.y;
 	}
 	
 	//通貨
	void GetMoney(int GMS){
		Money.text = GMS.ToString();
		// Resetting before Play restarts the scale tween on every money change, even while an
		// earlier one is still running.
		Money.transform.GetComponent<TweenScale>().ResetToBeginning ();
		Money.transform.GetComponent<TweenScale>().Play();
		
	}
	
	//------ロール----------
	public void GetRoll(UISlider GR){
		// A new cooldown starts only when none is running and the slider passed in is the one
		// named NG_Roll.
		if(!Rollswitch && GR.name == "NG_Roll"){
			
			RollTime_N = 0;
		    Rollswitch = true;
		    RollButton = GR;
		    
		   
		    RollButton.sliderValue = RollTime_N / RollCoolingtime;
 		}
		
	}
	
	
	
	//止め
	public void FindTime(){
		//末端の停止をfalseにして
		if(FD){
			// FD flips on every call, so calls alternate: the first sends OnPauseGame(false) to
			// every GameObject and the second sends true. Objects without that handler are skipped
			// without error.
			FD = false;
		}else{
			FD = true;
		}
		
		if(FD){
			Object[] Os = Object.FindObjectsOfType(typeof(GameObject)) ;
		  	foreach(GameObject ob in Os){
				//ポーズ中
				ob.SendMessage("OnPauseGame", true, SendMessageOptions.DontRequireReceiver);
			}
		}
		
		if(!FD){
			
 			Object[] Oss = Object.FindObjectsOfType(typeof(GameObject)) ;
		  	foreach(GameObject ob in Oss){
				//ポーズ中
				ob.SendMessage("OnPauseGame", false, SendMessageOptions.DontRequireReceiver);
			}
			
		}
	}
	
	///音量調整
	public void SoundControl(float Music){
		
		//SE音量の保存
		PlayerPrefs.SetFloat("MusicVolume", Music);
 		
 		//このスクリプトのAudioSource
		transform.GetComponent<AudioSource>().volume = Music;
		
		PlaySound.GetComponent<AudioSource>().volume = Music;
		
	}
	
	public void GetPlaySound(){
		PlaySound.GetComponent<AudioSource>().PlayOneShot(gemSound);
	}
	
 	
}
