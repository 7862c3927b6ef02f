/*
 * Runs the upgrade shop for five player stats and keeps prices, levels and stat values in ES2
 * files. GetbuySTR turns a button name into a stat key. If the saved money covers the level-scaled
 * price, it charges that price, adds the stat's increment and raises its level. UpdateValues runs
 * from Start and after each purchase. It rereads everything and redraws each stat's value label
 * and its price object, hiding that object once the level reaches the maximum. Both methods
 * compute the price the same way and use the same ES2 tags.
 */
using UnityEngine;
 
public class NGUIRestStr : MonoBehaviour {
	//オブジェ
	//UILabel プレイ用
	public UILabel Moneytarget;
	
	public UILabel HPText;
	public UILabel HpReTimeText;
	public UILabel SpeedText;
	public UILabel RollnuText;
	public UILabel RollCoolingtimeText;
	
	public GameObject HPStr;
	public UILabel HPStrText;
	
	public GameObject HpReTimeStr;
	public UILabel HpReTimeStrText;
	
	public GameObject SpeedStr;
	public UILabel SpeedStrText;
	
	public GameObject RollnuStr;
	public UILabel RollnuStrText;
	
	public GameObject RollCoolingtimeStr;
	public UILabel RollCoolingtimeStrText;
	
	
	private ES2Settings settings;
	
	void Start(){
		settings = transform.GetComponent<_00_EasySave>().settings;
 		
 		//アップデート
 		UpdateValues();
	}
	//-----------------強化Function-----------------------------
	public void GetbuySTR( GameObject GBS){
		//強化のStrInt
		string StrInt = "";
		
		
		// Each upgrade button's name picks the stat key used to build every ES2 tag below. For
		// example, NG_UPMoney3 reads and writes Speed, Speed_Money, Speed_Num and Speed_StrOK.
		switch(GBS.name){
	        case "NG_UPMoney1" :
	        	StrInt = "HP";
	            break;
	            
	        case "NG_UPMoney2" :
	        	StrInt = "HpReTime";
	       		break;
	                               
	        case "NG_UPMoney3" :
	            StrInt = "Speed"; 
	       		break;
	            
	        case "NG_UPMoney4" :
	            StrInt = "Rollnu"; 
	       		break;
	                        
	        case "NG_UPMoney5" :
	            StrInt = "RollCoolingtime"; 
	       		break;
	       		
	        default:
	            break;
         }
         
        
		 //Money
		 int totalMon = ES2.Load<int>("Protagonist.js?tag=Money",settings);
		 
		 
		 //値段
		 int strMoney = ES2.Load<int>("Strengthening.js?tag="+StrInt+"_Money",settings);
		 
		 //上げる回数
		 int strOK = ES2.Load<int>("Protagonist.js?tag="+StrInt+"_StrOK",settings);
		 
		 // The price grows by 30% of the base for each level bought: base 100 at level 2 gives 100
		 // + 100×0.3×2 = 160.
		 strMoney = Mathf.RoundToInt((float)(strMoney + strMoney * 0.3 * strOK));
		 
		
		
		//gold>=price 
		if(totalMon >= strMoney){
			
			//その金支払ったら
			totalMon = totalMon - strMoney;
			//メインのMoney
			Moneytarget.text = totalMon.ToString();
			// The label and the saved money change together, so the shown total matches the file.
			ES2.Save<int>(totalMon,"Protagonist.js?tag=Money",settings);

			
			//レベル
			
			//追加数値
			float totalStrNum = ES2.Load<float>("Strengthening.js?tag="+StrInt+"_Num",settings);
			
			//現在の数値
			float totalprotNum = ES2.Load<float>("Protagonist.js?tag="+StrInt,settings);
			//数値がアップする
			totalprotNum += totalStrNum;
			//適性化
			totalprotNum = Mathf.Round(totalprotNum*10f)/10f;
			//上げる回数Up
			strOK ++;
			
			
			//分録
			//上げる回数Save
			ES2.Save<int>(strOK,"Protagonist.js?tag="+StrInt+"_StrOK",settings);
			//セーブ強化数値
			ES2.Save<float>(totalprotNum,"Protagonist.js?tag="+StrInt,settings);
			
			
			//アップデート
			UpdateValues();
			
		}
	}
	
	
	//--------------------強化数値get--------
	public void UpdateValues(){
		// Reading settings again lets this public method work even when it is called before Start
		// has assigned the field.
		settings = transform.GetComponent<_00_EasySave>().settings;
		
		//Money
		 int totalMon = ES2.Load<int>("Protagonist.js?tag=Money",settings);
		
		//強化のStrInt
		string StrInt = "";
		
		
		// The indices 0 to 4 give the same five stat keys, in the same order, as the NG_UPMoney1
		// to 5 buttons in GetbuySTR.
		for(int f=0;f<5;f++){
			
 			switch(f){
		        case 0 :
		        	StrInt = "HP";
		            break;
		            
		        case 1 :
		        	StrInt = "HpReTime";
		       		break;
		                               
		        case 2 :
		            StrInt = "Speed"; 
		       		break;
		            
		        case 3 :
		            StrInt = "Rollnu"; 
		       		break;
		                        
		        case 4 :
		            StrInt = "RollCoolingtime"; 
		       		break;
		       		
		        default:
		            break;
	        }
			
			
			//最大上限
			int strStr = ES2.Load<int>("Strengthening.js?tag="+StrInt+"_Str",settings);
			//現在の回数
			int strOK = ES2.Load<int>("Protagonist.js?tag="+StrInt+"_StrOK",settings);
	 		
			//現在回数＜最大上限
			if(strOK < strStr){
				bool strCo = true;
				//値段
		 		int strMoney = ES2.Load<int>("Strengthening.js?tag="+StrInt+"_Money",settings);
		 		// Same price formula as GetbuySTR, so the shown price matches what a purchase
		 		// charges.
		 		strMoney = Mathf.RoundToInt((float)(strMoney + strMoney * 0.3 * strOK));
		 		//Money＞値段
				if(totalMon >= strMoney){
		  			//強化数値
					strCo = true;
					
		  		}else{
					strCo = false;
		  			
		  		}
				// The price is shown in white when affordable and in red otherwise.
				switch(f){
			        case 0 :
			        	HPStr.SetActive(true);
						HPStrText.text = strMoney.ToString();
						if(strCo){
							HPStrText.color = Color.white;
						}else{
							HPStrText.color = Color.red;
						}
			            break;
			            
			        case 1 :
						HpReTimeStr.SetActive(true);
						HpReTimeStrText.text = strMoney.ToString();
						if(strCo){
							HpReTimeStrText.color = Color.white;
						}else{
							HpReTimeStrText.color = Color.red;
						}
			       		break;
			                               
			        case 2 :
       					SpeedStr.SetActive(true);
						SpeedStrText.text = strMoney.ToString();
						if(strCo){
							SpeedStrText.color = Color.white;
						}else{
							SpeedStrText.color = Color.red;
						}
			            break;
			            
			        case 3 :
						RollnuStr.SetActive(true);
						RollnuStrText.text = strMoney.ToString();
						if(strCo){
							RollnuStrText.color = Color.white;
						}else{
							RollnuStrText.color = Color.red;
						}
			       		break;
			                        
			        case 4 :
						RollCoolingtimeStr.SetActive(true);
						RollCoolingtimeStrText.text = strMoney.ToString();
 						if(strCo){
							RollCoolingtimeStrText.color = Color.white;
						}else{
							RollCoolingtimeStrText.color = Color.red;
						}
			       		break;            
			       		
			        default:
			            break;
		        }
				
				
	 		}else{
				switch(f){
			        case 0 :
			        	HPStr.SetActive(false);
			            break;
			            
			        case 1 :
						HpReTimeStr.SetActive(false);
			       		break;
			                               
			        case 2 :
						SpeedStr.SetActive(false);
			            break;
			            
			        case 3 :
						RollnuStr.SetActive(false);
			       		break;
			                        
			        case 4 :
						RollCoolingtimeStr.SetActive(false);
			       		break;
			       		
			        default:
			            break;
		        }
				
	 		}
	 		
	 		
			//セーブのプレイ強化数値
			float getStrNum = ES2.Load<float>("Protagonist.js?tag="+StrInt,settings);
				
				
				

			switch(f){
		        case 0 :
					HPText.text = getStrNum.ToString();
		            break;
		            
		        case 1 :
					HpReTimeText.text = getStrNum.ToString();
		       		break;
		                               
		        case 2 :
		            SpeedText.text = getStrNum.ToString(); 
		       		break;
		            
		        case 3 :
		            RollnuText.text = getStrNum.ToString(); 
		       		break;
		                        
		        case 4 :
		            RollCoolingtimeText.text = getStrNum.ToString(); 
		       		break;
		       		
		        default:
		            break;
	        }
		}		
	}
}
