// Stand-in for NGUI's sprite, with only the members the scripts use.
using UnityEngine;

public class UISprite : MonoBehaviour
{
	public string spriteName;
	public int width;
}
