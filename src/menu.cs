/*
 * Draws two stacked buttons in the middle third of the screen. Both load playerhouse, and the
 * lower one first erases every PlayerPrefs key, which resets the language, the version flags and
 * Story.
 */
using UnityEngine;

public class menu : MonoBehaviour {
	
	private Texture blankGfx;
	
	
	public virtual void OnGUI ()
	{
		if(GUI.Button(new Rect(Screen.width/3,Screen.height/5*2,Screen.width/3,Screen.height/5),blankGfx,""))
		{
			Application.LoadLevel("playerhouse");
		}
		
		if(GUI.Button(new Rect(Screen.width/3,Screen.height/5*3,Screen.width/3,Screen.height/5),blankGfx,""))
		{
			PlayerPrefs.DeleteAll();
			Application.LoadLevel("playerhouse");
		}
	}
	
	public virtual void Main () {
	
	}
}
