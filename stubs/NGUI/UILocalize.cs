// Stand-in for NGUI's localisation component: when enabled it shows its key's text on the UILabel
// beside it. No text table ships with the game, so the text shown is the key itself.
using UnityEngine;

public class UILocalize : MonoBehaviour
{
	public string key;

	void OnEnable()
	{
		UILabel label = GetComponent<UILabel>();
		if (label != null && !string.IsNullOrEmpty(key)) label.text = key;
	}
}
