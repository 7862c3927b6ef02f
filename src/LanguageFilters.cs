/*
 * Keeps a popup list and the saved "Language" preference in step. At startup, the stored English
 * language name is shown as the popup's native-script label. Later selections are mapped back to
 * English names and saved. The PLAY flag is set only at the end of Start, so any
 * GETLanguageFilters call made before then is dropped.
 */
using UnityEngine;

public class LanguageFilters : MonoBehaviour {
	
	public UIPopupList PopupList;
	private bool PLAY;
	
	private void Start(){
		string PlayerFilters = PlayerPrefs.GetString("Language");
		// An unset key reads as an empty string, and a value matching none of the nine names below
		// stays shown as stored.
		PopupList.value = PlayerFilters;
		
		if(PlayerFilters=="English")
		{PopupList.value = "English";}
		if(PlayerFilters=="Chinese")
		{PopupList.value = "中文";}
		if(PlayerFilters=="Japanese")
		{PopupList.value = "日本语";}
		if(PlayerFilters=="Korean")
		{PopupList.value = "한국의";}
		if(PlayerFilters=="Russian")
		{PopupList.value = "русский";}
		if(PlayerFilters=="French")
		{PopupList.value = "français";}
		if(PlayerFilters=="German")
		{PopupList.value = "Deutsch";}
		if(PlayerFilters=="Portuguese")
		{PopupList.value = "Portugal";}
		if(PlayerFilters=="Spanish")
		{PopupList.value = "España";}
		
		PLAY = true;
	}
	
	//-----語言過濾-----
	public void GETLanguageFilters(string GLF){
		// A label matching none of the nine cases leaves the saved preference unchanged.
		if(PLAY){
		
		if(GLF=="English")
		{PlayerPrefs.SetString("Language","English");}
		if(GLF=="中文")
		{PlayerPrefs.SetString("Language","Chinese");}
		if(GLF=="日本语")
		{PlayerPrefs.SetString("Language","Japanese");}
		if(GLF=="한국의")
		{PlayerPrefs.SetString("Language","Korean");}
		if(GLF=="русский")
		{PlayerPrefs.SetString("Language","Russian");}
		if(GLF=="français")
		{PlayerPrefs.SetString("Language","French");}
		if(GLF=="Deutsch")
		{PlayerPrefs.SetString("Language","German");}
		if(GLF=="Portugal")
		{PlayerPrefs.SetString("Language","Portuguese");}
		if(GLF=="España")
		{PlayerPrefs.SetString("Language","Spanish");}
			
		}
	}
	
	
	private void Update(){
		
	}	
	
}
