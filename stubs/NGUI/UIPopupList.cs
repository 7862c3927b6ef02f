// SKELETON
using UnityEngine;

public class UIPopupList : MonoBehaviour {
	public string value;
}
