using UnityEngine;

/// <summary>
/// Holds the Easy Save settings that the scripts on the same object pass to every ES2 call.
/// </summary>
public class _00_EasySave : MonoBehaviour {
	// Made with the component, so it is ready before any neighbour's Awake reads it.
	public ES2Settings settings = new ES2Settings();
}
