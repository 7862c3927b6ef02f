// SKELETON
using UnityEngine;

public class _00_EasySave : MonoBehaviour {
	public ES2Settings settings;
}
