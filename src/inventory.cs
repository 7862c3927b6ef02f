/*
 * Moves a selection marker over sixteen GUI texture slots, picked by clicking or touching a slot
 * or by stepping with the arrow or WASD keys. The current slot number lives in PlayerPrefs under
 * slotSet, which Start resets to 1 and makeSelection rewrites, and the key handlers in Update read
 * it as the position in rows of four. Key steps go through goUp or goDown, which walk from the
 * requested slot toward lower or higher numbers past disabled slots and hand the first enabled one
 * to makeSelection. makeSelection moves the marker, copies the slot's texture into the
 * itemselected texture and plays the select sound for slot names.
 */
using UnityEngine;

[System.Serializable]
public class inventory : MonoBehaviour {
	
	/// <summary>
	/// Marker placed over the chosen slot; only its position is changed here.
	/// </summary>
	public GUITexture selection;
	
	public AudioClip selectSound;
	
	/// <summary>
	/// A click reaches a slot only when the hit element's object is named slot1 to slot16, since
	/// makeSelection matches that name and then reads the field of the same number. A disabled
	/// GUITexture counts as an empty slot: key steps skip it and clicks on it select nothing.
	/// </summary>
	public GUITexture slot1;
	public GUITexture slot2;
	public GUITexture slot3;
	public GUITexture slot4;
	public GUITexture slot5;
	public GUITexture slot6;
	public GUITexture slot7;
	public GUITexture slot8;
	public GUITexture slot9;
	public GUITexture slot10;
	public GUITexture slot11;
	public GUITexture slot12;
	public GUITexture slot13;
	public GUITexture slot14;
	public GUITexture slot15;
	public GUITexture slot16;

	/// <summary>
	/// Layer of the main camera used for hit testing; it may be null until the lookup in Update
	/// finds one.
	/// </summary>
	GUILayer guiSelect;
	/// <summary>
	/// Found by its path GUI/itemselected in Start; makeSelection shows the chosen slot's texture
	/// on it.
	/// </summary>
	GameObject itemSelected;

	/// <summary>
	/// Makes a held touch count once: set on any press, cleared only in a frame with no touches.
	/// </summary>
	bool touching = false;

	public virtual void OnEnable ()
	{
		// Needs a camera tagged MainCamera; without one this call throws.
		guiSelect = Camera.main.GetComponent<GUILayer>();
	}
	// Use this for initialization
	public virtual void Start ()
	{
		itemSelected = GameObject.Find("GUI/itemselected");
		// Starts at slot 1 each run, but the marker and the itemselected texture stay as placed
		// until a selection is made.
		PlayerPrefs.SetFloat("slotSet",1);
	}
	
	// Update is called once per frame
	public virtual void Update ()
	{
		// A mouse press acts every time; a touch acts only in the first frame fingers go down, and
		// not again until all are lifted.
		if(Input.GetMouseButtonDown(0) || (Input.touchCount > 0 && !touching))
		{
			touching = true;

			// Mouse and touch are both hit tested at Input.mousePosition, and makeSelection
			// receives the name of whatever GUI element was hit, which need not be a slot.
			if(guiSelect != null && guiSelect.HitTest(Input.mousePosition) != null)
			{
				makeSelection(guiSelect.HitTest(Input.mousePosition).name);
			}
		}
		// This runs after the press check, so a mouse click, with touchCount 0, resets the flag in
		// the same frame.
		if(Input.touchCount == 0)
		{
			touching = false;
		}

		// Camera.main may have changed since OnEnable, so the layer is looked up again; this comes
		// after the hit test, which skips a missing layer.
		if(guiSelect == null)
		{
			guiSelect = Camera.main.GetComponent<GUILayer>();
		}

		string selectString;
		
		// Each key asks for a neighbouring slot, and only when the result stays within 1 to 16.
		// slotSet is a float, and a whole float prints without decimals, so slotSet 6 builds slot5
		// here.
		if(Input.GetKeyDown("a") || Input.GetKeyDown("left"))
		{
			if(PlayerPrefs.GetFloat("slotSet") > 1)
			{
				selectString = "slot" + (PlayerPrefs.GetFloat("slotSet") - 1);
				goUp(selectString);
			}
		}
		if(Input.GetKeyDown("d") || Input.GetKeyDown("right"))
		{
			if(PlayerPrefs.GetFloat("slotSet") < 16)
			{
				selectString = "slot" + (PlayerPrefs.GetFloat("slotSet") + 1);
				goDown(selectString);
			}
		}
		
		// Up and down move by four: from 6, up asks for slot2 and down for slot10. From 1 to 4 up
		// does nothing, and from 13 to 16 down does nothing.
		if(Input.GetKeyDown("w") || Input.GetKeyDown("up"))
		{
			if(PlayerPrefs.GetFloat("slotSet") > 4)
			{
				selectString = "slot" + (PlayerPrefs.GetFloat("slotSet") - 4);
				goUp(selectString);
			}
		}
		if(Input.GetKeyDown("s") || Input.GetKeyDown("down"))
		{
			if(PlayerPrefs.GetFloat("slotSet") < 13)
			{
				selectString = "slot" + (PlayerPrefs.GetFloat("slotSet") + 4);
				goDown(selectString);
			}
		}
	}

	/// <summary>
	/// Tries the requested slot and, while the tried one is disabled, the next lower one, by
	/// reassigning selected so a later block in the chain catches it. Once an enabled slot is
	/// found, selected is left alone and no later block matches, so only one makeSelection runs.
	/// Example: asked for slot7 with 7 and 6 disabled, it selects slot5. If slot1 is reached and is
	/// disabled, the walk ends with nothing selected and slotSet unchanged.
	/// </summary>
	public virtual void goUp (string selected)
	{

		if(selected == "slot16")
		{
			if(slot16.GetComponent<GUITexture>().enabled)
			{
				makeSelection(selected);
			}
			else
			{
				selected = "slot15";
			}
		}
		if(selected == "slot15")
		{
			if(slot15.GetComponent<GUITexture>().enabled)
			{
				makeSelection(selected);
			}
			else
			{
				selected = "slot14";
			}
		}
		if(selected == "slot14")
		{
			if(slot14.GetComponent<GUITexture>().enabled)
			{
				makeSelection(selected);
			}
			else
			{
				selected = "slot13";
			}
		}
		if(selected == "slot13")
		{
			if(slot13.GetComponent<GUITexture>().enabled)
			{
				makeSelection(selected);
			}
			else
			{
				selected = "slot12";
			}
		}
		if(selected == "slot12")
		{
			if(slot12.GetComponent<GUITexture>().enabled)
			{
				makeSelection(selected);
			}
			else
			{
				selected = "slot11";
			}
		}
		if(selected == "slot11")
		{
			if(slot11.GetComponent<GUITexture>().enabled)
			{
				makeSelection(selected);
			}
			else
			{
				selected = "slot10";
			}
		}
		if(selected == "slot10")
		{
			if(slot10.GetComponent<GUITexture>().enabled)
			{
				makeSelection(selected);
			}
			else
			{
				selected = "slot9";
			}
		}
		if(selected == "slot9")
		{
			if(slot9.GetComponent<GUITexture>().enabled)
			{
				makeSelection(selected);
			}
			else
			{
				selected = "slot8";
			}
		}
		if(selected == "slot8")
		{
			if(slot8.GetComponent<GUITexture>().enabled)
			{
				makeSelection(selected);
			}
			else
			{
				selected = "slot7";
			}
		}
		if(selected == "slot7")
		{
			if(slot7.GetComponent<GUITexture>().enabled)
			{
				makeSelection(selected);
			}
			else
			{
				selected = "slot6";
			}
		}
		if(selected == "slot6")
		{
			if(slot6.GetComponent<GUITexture>().enabled)
			{
				makeSelection(selected);
			}
			else
			{
				selected = "slot5";
			}
		}
		if(selected == "slot5")
		{
			if(slot5.GetComponent<GUITexture>().enabled)
			{
				makeSelection(selected);
			}
			else
			{
				selected = "slot4";
			}
		}
		if(selected == "slot4")
		{
			if(slot4.GetComponent<GUITexture>().enabled)
			{
				makeSelection(selected);
			}
			else
			{
				selected = "slot3";
			}
		}
		if(selected == "slot3")
		{
			if(slot3.GetComponent<GUITexture>().enabled)
			{
				makeSelection(selected);
			}
			else
			{
				selected = "slot2";
			}
		}
		if(selected == "slot2")
		{
			if(slot2.GetComponent<GUITexture>().enabled)
			{
				makeSelection(selected);
			}
			else
			{
				selected = "slot1";
			}
		}
		if(selected == "slot1")
		{
			if(slot1.GetComponent<GUITexture>().enabled)
			{
				makeSelection(selected);
			}
			else
			{
				selected = "slot16";
			}
		}
	}

	/// <summary>
	/// Works like goUp but walks toward higher numbers: asked for slot10 with 10 disabled and 11
	/// enabled, it selects slot11. Reaching a disabled slot16 ends the walk with nothing selected.
	/// </summary>
	public virtual void goDown (string selected)
	{

		if(selected == "slot1")
		{
			if(slot1.GetComponent<GUITexture>().enabled)
			{
				makeSelection(selected);
			}
			else
			{
				selected = "slot2";
			}
		}
		if(selected == "slot2")
		{
			if(slot2.GetComponent<GUITexture>().enabled)
			{
				makeSelection(selected);
			}
			else
			{
				selected = "slot3";
			}
		}
		if(selected == "slot3")
		{
			if(slot3.GetComponent<GUITexture>().enabled)
			{
				makeSelection(selected);
			}
			else
			{
				selected = "slot4";
			}
		}
		if(selected == "slot4")
		{
			if(slot4.GetComponent<GUITexture>().enabled)
			{
				makeSelection(selected);
			}
			else
			{
				selected = "slot5";
			}
		}
		if(selected == "slot5")
		{
			if(slot5.GetComponent<GUITexture>().enabled)
			{
				makeSelection(selected);
			}
			else
			{
				selected = "slot6";
			}
		}
		if(selected == "slot6")
		{
			if(slot6.GetComponent<GUITexture>().enabled)
			{
				makeSelection(selected);
			}
			else
			{
				selected = "slot7";
			}
		}
		if(selected == "slot7")
		{
			if(slot7.GetComponent<GUITexture>().enabled)
			{
				makeSelection(selected);
			}
			else
			{
				selected = "slot8";
			}
		}
		if(selected == "slot8")
		{
			if(slot8.GetComponent<GUITexture>().enabled)
			{
				makeSelection(selected);
			}
			else
			{
				selected = "slot9";
			}
		}
		if(selected == "slot9")
		{
			if(slot9.GetComponent<GUITexture>().enabled)
			{
				makeSelection(selected);
			}
			else
			{
				selected = "slot10";
			}
		}
		if(selected == "slot10")
		{
			if(slot10.GetComponent<GUITexture>().enabled)
			{
				makeSelection(selected);
			}
			else
			{
				selected = "slot11";
			}
		}
		if(selected == "slot11")
		{
			if(slot11.GetComponent<GUITexture>().enabled)
			{
				makeSelection(selected);
			}
			else
			{
				selected = "slot12";
			}
		}
		if(selected == "slot12")
		{
			if(slot12.GetComponent<GUITexture>().enabled)
			{
				makeSelection(selected);
			}
			else
			{
				selected = "slot13";
			}
		}
		if(selected == "slot13")
		{
			if(slot13.GetComponent<GUITexture>().enabled)
			{
				makeSelection(selected);
			}
			else
			{
				selected = "slot14";
			}
		}
		if(selected == "slot14")
		{
			if(slot14.GetComponent<GUITexture>().enabled)
			{
				makeSelection(selected);
			}
			else
			{
				selected = "slot15";
			}
		}
		if(selected == "slot15")
		{
			if(slot15.GetComponent<GUITexture>().enabled)
			{
				makeSelection(selected);
			}
			else
			{
				selected = "slot16";
			}
		}
		if(selected == "slot16")
		{
			if(slot16.GetComponent<GUITexture>().enabled)
			{
				makeSelection(selected);
			}
			else
			{
				selected = "slot1";
			}
		}
	}

	/// <summary>
	/// Accepts any name. Only slot1 to slot16 with an enabled texture move the marker, copy the
	/// texture into itemselected and store the number in slotSet; other names and disabled slots
	/// change none of these.
	/// </summary>
	public virtual void makeSelection (string selected)
	{

		if(selected == "slot1")
		{
			if(slot1.GetComponent<GUITexture>().enabled)
			{
			// The marker takes the slot's x and y and a fixed z of 2, which the GUILayer uses for
			// draw order.
			selection.transform.position = new Vector3(slot1.transform.position.x, slot1.transform.position.y,2);
			itemSelected.GetComponent<GUITexture>().texture = slot1.GetComponent<GUITexture>().texture;
			PlayerPrefs.SetFloat("slotSet",1);
			}
		}
		if(selected == "slot2")
		{
			if(slot2.GetComponent<GUITexture>().enabled)
			{
			selection.transform.position = new Vector3(slot2.transform.position.x, slot2.transform.position.y,2);
			itemSelected.GetComponent<GUITexture>().texture = slot2.GetComponent<GUITexture>().texture;
			PlayerPrefs.SetFloat("slotSet",2);
			}
		}
		if(selected == "slot3")
		{
			if(slot3.GetComponent<GUITexture>().enabled)
			{
			selection.transform.position = new Vector3(slot3.transform.position.x, slot3.transform.position.y,2);
			itemSelected.GetComponent<GUITexture>().texture = slot3.GetComponent<GUITexture>().texture;
			PlayerPrefs.SetFloat("slotSet",3);
			}
		}
		if(selected == "slot4")
		{
			if(slot4.GetComponent<GUITexture>().enabled)
			{
			selection.transform.position = new Vector3(slot4.transform.position.x, slot4.transform.position.y,2);
			itemSelected.GetComponent<GUITexture>().texture = slot4.GetComponent<GUITexture>().texture;
			PlayerPrefs.SetFloat("slotSet",4);
			}
		}
		if(selected == "slot5")
		{
			if(slot5.GetComponent<GUITexture>().enabled)
			{
			selection.transform.position = new Vector3(slot5.transform.position.x, slot5.transform.position.y,2);
			itemSelected.GetComponent<GUITexture>().texture = slot5.GetComponent<GUITexture>().texture;
			PlayerPrefs.SetFloat("slotSet",5);
			}
		}
		if(selected == "slot6")
		{
			if(slot6.GetComponent<GUITexture>().enabled)
			{
			selection.transform.position = new Vector3(slot6.transform.position.x, slot6.transform.position.y,2);
			itemSelected.GetComponent<GUITexture>().texture = slot6.GetComponent<GUITexture>().texture;
			PlayerPrefs.SetFloat("slotSet",6);
			}
		}
		if(selected == "slot7")
		{
			if(slot7.GetComponent<GUITexture>().enabled)
			{
			selection.transform.position = new Vector3(slot7.transform.position.x, slot7.transform.position.y,2);
			itemSelected.GetComponent<GUITexture>().texture = slot7.GetComponent<GUITexture>().texture;
			PlayerPrefs.SetFloat("slotSet",7);
			}
		}
		if(selected == "slot8")
		{
			if(slot8.GetComponent<GUITexture>().enabled)
			{
			selection.transform.position = new Vector3(slot8.transform.position.x, slot8.transform.position.y,2);
			itemSelected.GetComponent<GUITexture>().texture = slot8.GetComponent<GUITexture>().texture;
			PlayerPrefs.SetFloat("slotSet",8);
			}
		}
		if(selected == "slot9")
		{
			if(slot9.GetComponent<GUITexture>().enabled)
			{
			selection.transform.position = new Vector3(slot9.transform.position.x, slot9.transform.position.y,2);
			itemSelected.GetComponent<GUITexture>().texture = slot9.GetComponent<GUITexture>().texture;
			PlayerPrefs.SetFloat("slotSet",9);
			}
		}
		if(selected == "slot10")
		{
			if(slot10.GetComponent<GUITexture>().enabled)
			{
			selection.transform.position = new Vector3(slot10.transform.position.x, slot10.transform.position.y,2);
			itemSelected.GetComponent<GUITexture>().texture = slot10.GetComponent<GUITexture>().texture;
			PlayerPrefs.SetFloat("slotSet",10);
			}
		}
		if(selected == "slot11")
		{
			if(slot11.GetComponent<GUITexture>().enabled)
			{
			selection.transform.position = new Vector3(slot11.transform.position.x, slot11.transform.position.y,2);
			itemSelected.GetComponent<GUITexture>().texture = slot11.GetComponent<GUITexture>().texture;
			PlayerPrefs.SetFloat("slotSet",11);
			}
		}
		if(selected == "slot12")
		{
			if(slot12.GetComponent<GUITexture>().enabled)
			{
			selection.transform.position = new Vector3(slot12.transform.position.x, slot12.transform.position.y,2);
			itemSelected.GetComponent<GUITexture>().texture = slot12.GetComponent<GUITexture>().texture;
			PlayerPrefs.SetFloat("slotSet",12);
			}
		}
		if(selected == "slot13")
		{
			if(slot13.GetComponent<GUITexture>().enabled)
			{
			selection.transform.position = new Vector3(slot13.transform.position.x, slot13.transform.position.y,2);
			itemSelected.GetComponent<GUITexture>().texture = slot13.GetComponent<GUITexture>().texture;
			PlayerPrefs.SetFloat("slotSet",13);
			}
		}
		if(selected == "slot14")
		{
			if(slot14.GetComponent<GUITexture>().enabled)
			{
			selection.transform.position = new Vector3(slot14.transform.position.x, slot14.transform.position.y,2);
			itemSelected.GetComponent<GUITexture>().texture = slot14.GetComponent<GUITexture>().texture;
			PlayerPrefs.SetFloat("slotSet",14);
			}
		}
		if(selected == "slot15")
		{
			if(slot15.GetComponent<GUITexture>().enabled)
			{
			selection.transform.position = new Vector3(slot15.transform.position.x, slot15.transform.position.y,2);
			itemSelected.GetComponent<GUITexture>().texture = slot15.GetComponent<GUITexture>().texture;
			PlayerPrefs.SetFloat("slotSet",15);
			}
		}
		if(selected == "slot16")
		{
			if(slot16.GetComponent<GUITexture>().enabled)
			{
			selection.transform.position = new Vector3(slot16.transform.position.x, slot16.transform.position.y,2);
			itemSelected.GetComponent<GUITexture>().texture = slot16.GetComponent<GUITexture>().texture;
			PlayerPrefs.SetFloat("slotSet",16);
			}
		}

		// The sound depends only on the name, so it also plays for a disabled slot that was not
		// selected. slot7 (length 5) and slot12 (length 6) both trim to slot, while a hit element
		// named items trims to item and stays silent. A name shorter than 5 or longer than 6
		// characters leaves prefix null.
		string prefix = null;

		if(selected.Length == 5)
		{
			prefix = selected.Substring(0, selected.Length-1);
		}
		if(selected.Length == 6)
		{
			prefix = selected.Substring(0, selected.Length-2);
		}

		if(prefix == "slot")
			this.GetComponent<AudioSource>().PlayOneShot(selectSound);
	}
}
