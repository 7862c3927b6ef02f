/*
 * On start, broadcasts songNumber as setsong to the permanentobjects/musicmanager object and its
 * children.
 */
using UnityEngine;

[System.Serializable]
public class setsong : MonoBehaviour {
	public int songNumber = 1;
	public virtual void Start () {
		GameObject	musicmanager	=	GameObject.Find("permanentobjects/musicmanager");
		musicmanager.BroadcastMessage("setsong",songNumber,SendMessageOptions.DontRequireReceiver);
	}

	public virtual void Main () {
	}
}
