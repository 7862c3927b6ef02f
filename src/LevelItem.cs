using UnityEngine;

/// <summary>
/// An item of the menu's level list (Resources "Level_"): NGUIAllRest sends it GetLevelNumber when it
/// makes it; a click goes through the TaskButton beside it to NGUIAllRest.GOtoLevel(number).
/// </summary>
public class LevelItem : MonoBehaviour {
	public string LevelNumber;

	public void GetLevelNumber(string GLN) {
		LevelNumber = GLN;
		GetComponentInChildren<UILabel>().text = GLN;
		TaskButton button = GetComponent<TaskButton>();
		button.Message = "GOtoLevel";
		button.Message_string = new string[] { GLN };
	}

	// NGUI sends OnClick to the clicked item.
	void OnClick() {
		GetComponent<TaskButton>().GetSelectMessage();
	}
}
