using UnityEngine;

/** Very simple script that presents a simple 
 *  example for the PlayWin Toolbox use cases.
 */
[System.Serializable]
public class JSUseExample : MonoBehaviour
{
	public virtual void OnGUI (){
		if (GUI.Button(new Rect(10,70,200,70), "Connect"))
			gameObject.SendMessage("ConnectToPlaySertivce");
	}

	public virtual void PlayerConnectd (){
		Debug.Log ("Player Connected Event received");
	}

	public virtual void PlayerDisconected (){
		Debug.Log ("Player Disconected Event received");
	}

	public virtual void Main (){
	}
}
