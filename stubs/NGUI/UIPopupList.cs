// Stand-in for NGUI's popup list: setting value to a new choice passes it to functionName on
// eventReceiver, as a choice made in the list would.
using UnityEngine;

public class UIPopupList : MonoBehaviour
{
	public GameObject eventReceiver;
	public string functionName;
	string current;

	public string value
	{
		get { return current; }
		set
		{
			if (current == value) return;
			current = value;
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName)) eventReceiver.SendMessage(functionName, value);
		}
	}
}
