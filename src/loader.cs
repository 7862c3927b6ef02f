/*
 * On start-up, fills first-run defaults and one-time upgrade steps into PlayerPrefs, then loads
 * the opening scene. A language is chosen from the system language only when none is stored. Each
 * version block runs once per device, guarded by its own OldVersion key, and the blocks run in
 * rising order, so Announcement ends at the newest version applied. Finally the Story key sends a
 * new player to A01 and a returning one to B01.
 */
using UnityEngine;

public class loader : MonoBehaviour {

	public virtual void Start () {
		// Needs an _00_EasySave component on the same object; its settings are handed to the
		// ES2.Save calls below.
		settings = transform.GetComponent<_00_EasySave>().settings;
		Language = PlayerPrefs.GetString("Language");

		// GetString returns an empty string when the key is absent, so this block runs only until
		// a language is stored, and MusicVolume is reset to 1 only then.
		if(Language == string.Empty){

			PlayerPrefs.SetFloat("MusicVolume",1);
			
			Debug.Log("目前語系"+Application.systemLanguage);
			//英文
			if(Application.systemLanguage == SystemLanguage.English)
			{
				PlayerPrefs.SetString("Language","English");
				Language = PlayerPrefs.GetString("Language");
			}
			//繁體中文
			if(Application.systemLanguage == SystemLanguage.ChineseTraditional)
			{
				PlayerPrefs.SetString("Language","Chinese");
				Language = PlayerPrefs.GetString("Language");
			}
			//日文
			if(Application.systemLanguage == SystemLanguage.Japanese)
			{
				PlayerPrefs.SetString("Language","Japanese");
				Language = PlayerPrefs.GetString("Language");
			}
			//韓文
			if(Application.systemLanguage == SystemLanguage.Korean)
			{
				PlayerPrefs.SetString("Language","Korean");
				Language = PlayerPrefs.GetString("Language");
			}
			//俄文
			if(Application.systemLanguage == SystemLanguage.Russian)
			{
				PlayerPrefs.SetString("Language","Russian");
				Language = PlayerPrefs.GetString("Language");
			}
			//法文
			if(Application.systemLanguage == SystemLanguage.French)
			{
				PlayerPrefs.SetString("Language","French");
				Language = PlayerPrefs.GetString("Language");
			}

			//德文
			if(Application.systemLanguage == SystemLanguage.German)
			{
				PlayerPrefs.SetString("Language","German");
				Language = PlayerPrefs.GetString("Language");
			}

			//葡萄牙文
			if(Application.systemLanguage == SystemLanguage.Portuguese)
			{
				PlayerPrefs.SetString("Language","Portuguese");
				Language = PlayerPrefs.GetString("Language");
			}


			//西班牙文
			if(Application.systemLanguage == SystemLanguage.Spanish)
			{
				PlayerPrefs.SetString("Language","Spanish");
				Language = PlayerPrefs.GetString("Language");
			}


			// No listed system language matched, so English is stored as the fallback.
			if(Language == string.Empty)
			PlayerPrefs.SetString("Language","English"); 
			
			Debug.Log("目前語系"+Language);
		}
	
		//什麼版本就在後面那邊打數字N和N.0一樣。
		//舊版本為N以下，假設目前版本號為2.3，那照下面的順序接N=2.2,N=2.1.N=2
		float version = 2f;
		
		Debug.Log("xxxxx");
		// A missing key reads as 0, so each block runs only once. The key is built from the float,
		// so 2f gives OldVersion2 and 2.1f gives OldVersion2.1.
		if(PlayerPrefs.GetFloat("OldVersion"+version)==0)
		{
			Debug.Log("xxxxx2");
			ES2.Save<string>("true","Online.js?tag=OnlineCheck",settings);
			Debug.Log("xxxxx3");
			PlayerPrefs.SetInt("Full-Advertising",10);
			PlayerPrefs.SetInt("OnlineCheck",1);
			
			Debug.Log("更新版本:"+version+"完成!");
			
			
			PlayerPrefs.SetFloat("Announcement",version);
			// Setting the flag to 1 keeps this block from running on later launches.
			PlayerPrefs.SetFloat("OldVersion"+version,1);
			
		}
		
		version = 2.1f;
		if(PlayerPrefs.GetFloat("OldVersion"+version)==0)
		{

			ES2.Save<string>("true","Online.js?tag=OnlineCheck",settings);

			Debug.Log("更新版本:"+version+"完成!");
			
			PlayerPrefs.SetFloat("Announcement",version);
			PlayerPrefs.SetFloat("OldVersion"+version,1);
			
		}
		version = 2.2f;
		if(PlayerPrefs.GetFloat("OldVersion"+version)==0)
		{

			
			Debug.Log("更新版本:"+version+"完成!");
			
			PlayerPrefs.SetFloat("Announcement",version);
			PlayerPrefs.SetFloat("OldVersion"+version,1);
			
		}
		
		version = 2.3f;
		if(PlayerPrefs.GetFloat("OldVersion"+version)==0)
		{

			
			Debug.Log("更新版本:"+version+"完成!");
			
			PlayerPrefs.SetFloat("Announcement",version);
			PlayerPrefs.SetFloat("OldVersion"+version,1);
			
		}
		
		//Story為個人遊戲進度
		if(PlayerPrefs.GetInt("Story")==0)
		{
			// Story is set to 1 before the load, so only the first run reaches A01 and every later
			// launch goes to B01.
			Debug.Log("執行初始化");
			
			PlayerPrefs.SetInt("Story",1);
			Application.LoadLevel("A01");
		}else{//進入遊戲，並且告訴遊戲@我們是要從哪個地點開始
			Debug.Log("loop bo1");
			Application.LoadLevel("B01");//loop內的遊戲場景名稱
			}
		
	}
	private string Language;
	private ES2Settings settings;
	
	public virtual void Main () {
	
	}
}
