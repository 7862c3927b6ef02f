/*
 * Sends the method named in Message upward from the "NGUI" object, once with no argument when
 * Message_string is empty, otherwise once per entry.
 */
using UnityEngine;
 
public class TaskButton : MonoBehaviour {
	//ゲージ名前
	public string Message;
	public string[] Message_string;
	
	//NGUI
	private GameObject NGUI;
	
	public void GetSelectMessage(){
		
		//NGUI収得
		NGUI = GameObject.Find("NGUI");

		if(NGUI != null){
				
			if(Message_string.Length == 0){
				NGUI.SendMessageUpwards (Message);
			}else{
			
			    for(int n=0;n<Message_string.Length;n++){
 					NGUI.SendMessageUpwards (Message,Message_string [n]);
	   			}
			}
		}

		
	}
	
	 
}
