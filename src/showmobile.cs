/*
 * Turns on this object's GUITexture when the component starts.
 */
using UnityEngine;
[System.Serializable] public class showmobile : MonoBehaviour {
	public virtual void Start () {
		GetComponent<GUITexture>().enabled = true;
	}
	public virtual void Main () {
	}
}
