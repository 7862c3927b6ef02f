using UnityEngine;

public class ActiveClose : MonoBehaviour {
	
	void Awake () {
		// Runs on load, so the object starts hidden until something activates it again.
		gameObject.active = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
