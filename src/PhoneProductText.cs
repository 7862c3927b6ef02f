using UnityEngine;

/// <summary>
/// class to define unity labels and text vars
/// </summary>
[System.Serializable]
public class PhoneProductText
{
	
	/// <summary>
	/// Public fields so Unity serializes them and shows them in the Inspector.
	/// </summary>
	public string Parameters;
	public UILabel UILabel_OBJ;
}
