/*
 * Toggles a conversation with an NPC when the player's collider stays in this trigger and a touch
 * lands in a screen zone right of centre. Opening shows the talkbg GUITexture, sends talking 1 up
 * to the NPC and down to the player, and broadcasts the non-empty lines to talkbg. Closing hides
 * it, sends talking 0, clears the strings and sends merchantStop. The touching flag allows one
 * toggle per touch, until every finger lifts.
 */
using UnityEngine;

public class npctalk : MonoBehaviour {

	//NPC說的話
	public string line1;
	public string line2;
	public string line3;
	public string line4;

//需要取得的東西
	private GameObject talkGUI;
	/// <summary>
	/// True while the dialogue opened by this NPC is showing; each qualifying tap flips it.
	/// </summary>
	private bool talkState;
	private GameObject inv;
	
	//是否有碰觸到螢幕
	private bool touching;


	public virtual void Start () {
		//存取對話框的東西 (GUI -> talkbg)
		talkGUI = GameObject.Find("GUI/talkbg");
		inv = GameObject.Find ("GUI/inventory");
		
	}

	
	//只要觸碰到npc就會有事情發生
	public virtual void OnTriggerStay(Collider other) {
		
		
		// touching is cleared only when a stay event sees no touches at all.
		if(Input.touchCount >= 1){
			
			for(int i = 0; i <= Input.touchCount-1;i++){
				
				// Touch y starts at the bottom, so the zone spans x from 1/2 to 3/4 of the width
				// and the lower two-thirds of the height. On a screen 1920 wide, that is x between
				// 960 and 1440.
				if(Input.touches[i].position.x > Screen.width/2)
					if(Input.touches[i].position.x<Screen.width/4*3)
						if(Input.touches[i].position.y<Screen.height/3*2){
							//只要被觸碰對話就會開始
							if(!touching){
								
								//只要是玩家觸發
								if(other.name == "Player"){
									
									touching = true;
									//這邊要存取背包的東西看他是否有出現或開啟
									//沒有的話就會去存取NPC方向的東西
									inv = GameObject.Find ("GUI/inventory");
									// GameObject.Find returns null for inactive or absent objects,
									// so a conversation starts only while the inventory is hidden.
									if(inv == null){
									
										SendMessageUpwards("findPlayerDirection", SendMessageOptions.DontRequireReceiver);
										//有剛體且不是運動學剛體的話，就把父物件的速度設置為零
										if(GetComponent<Rigidbody>() != null)
											if(GetComponent<Rigidbody>().isKinematic == false)
												transform.parent.GetComponent<Rigidbody>().velocity = new Vector3(0,0,0);
									
										//沒有說話:開始說話，正在說話:停止說話
										if(!talkState)
										{
											talkState = true;
											(talkGUI.GetComponent("GUITexture") as GUITexture).enabled = true;
											SendMessageUpwards("talking", 1, SendMessageOptions.DontRequireReceiver);
											other.BroadcastMessage("talking", 1, SendMessageOptions.DontRequireReceiver);
											//說的話在這邊(talkbg的talkText)
											if(!string.IsNullOrEmpty(line1))
												talkGUI.BroadcastMessage("lineOne",line1, SendMessageOptions.DontRequireReceiver);
											if(!string.IsNullOrEmpty(line2))
												talkGUI.BroadcastMessage("lineTwo",line2, SendMessageOptions.DontRequireReceiver);
											if(!string.IsNullOrEmpty(line3))
												talkGUI.BroadcastMessage("lineThree",line3, SendMessageOptions.DontRequireReceiver);
											if(!string.IsNullOrEmpty(line4))
												talkGUI.BroadcastMessage("lineFour",line4, SendMessageOptions.DontRequireReceiver);
										}
										else
										{
											talkState = false;
											(talkGUI.GetComponent("GUITexture") as GUITexture).enabled = false;
											SendMessageUpwards("talking", 0, SendMessageOptions.DontRequireReceiver);
											other.BroadcastMessage("talking", 0, SendMessageOptions.DontRequireReceiver);
											talkGUI.BroadcastMessage("clearStrings", SendMessageOptions.DontRequireReceiver);
											
											SendMessageUpwards("merchantStop", SendMessageOptions.DontRequireReceiver);
											
										}
									}
								}
							}
						}
			}
		}else
			touching = false;

	}

	public virtual void Main () {
	
	}
}
