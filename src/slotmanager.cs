/*
 * On each enable, shows this slot's GUITexture only when itemId is set and its saved PlayerPrefs
 * amount is nonzero.
 */
using UnityEngine;
[System.Serializable] public class slotmanager : MonoBehaviour {
	public string itemId;

	public virtual void OnEnable () {
		if(itemId.Length > 0)
		{
			float itemAmount = PlayerPrefs.GetFloat(itemId);
			if(itemAmount == 0)
				GetComponent<GUITexture>().enabled = false;
			else
				GetComponent<GUITexture>().enabled = true;
		}
		else
		{
			GetComponent<GUITexture>().enabled = false;
		}		
	}

    public virtual void Main () {
    }
}
