// SKELETON
using UnityEngine;

public class UILocalize : MonoBehaviour {
	public string key;
}
