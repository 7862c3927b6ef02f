// SKELETON
using UnityEngine;

public class UISprite : MonoBehaviour {
	public string spriteName;
	public int width;
}
