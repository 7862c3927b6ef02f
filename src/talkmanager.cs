/*
 * Types a dialogue of up to four lines letter by letter into four GUIText displays, playing
 * talkSound per letter. lineOne starts a dialogue: it clears stored text and displays, then starts
 * TypeLineOne, which chains into lines two to four. lineTwo, lineThree and lineFour only store
 * text, so they must be called after lineOne and before line one finishes typing. clearStrings
 * stops typing and re-arms all four receivers.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class talkmanager : MonoBehaviour
{
	public GUIText line1GUI;
	public GUIText line2GUI;
	public GUIText line3GUI;
	public GUIText line4GUI;
	
	public AudioClip talkSound;
	
	/// <summary>
	/// Seconds between letters; a 20-character line takes about 20 × 0.05 = 1 second to type.
	/// </summary>
	private float letterPause= 0.05f;
	
	private string line1;
	private int line1left;
	private bool line1State;
	private bool canReceive1 = true;
	
	private string line2;
	private int line2left;
	private bool line2State;
	private bool canReceive2 = true;
	
	private string line3;
	private int line3left;
	private bool line3State;
	private bool canReceive3 = true;
	
	private string line4;
	private int line4left;
	private bool line4State;
	private bool canReceive4 = true;
	
	float counter;
	
	private bool canTalk;

	public virtual void lineOne (string @string){
		// Repeated calls are ignored until clearStrings resets canReceive1. A null string throws
		// at line1.Length.
		if (canReceive1) {
			// Clearing lines two to four here discards text sent before this call.
			line1 = null;
			line2 = null;
			line3 = null;
			line4 = null;
			canReceive1 = false;
			line1 = @string;
			line1left = line1.Length;
			line1State = true;
			canTalk = true;
			// Typing appends to the display text, so old letters must be removed first.
			line1GUI.GetComponent<GUIText>().text = null;
			line2GUI.GetComponent<GUIText>().text = null;
			line3GUI.GetComponent<GUIText>().text = null;
			line4GUI.GetComponent<GUIText>().text = null;
			StartCoroutine(TypeLineOne());
		}
	}

	/// <summary>
	/// Accepted once per dialogue; later calls are ignored until clearStrings runs. Line one's
	/// typing goes on to it.
	/// </summary>
	public virtual void lineTwo (string @string){
		if (canReceive2) {
			canReceive2 = false;
			line2 = @string;
			line2left = line2.Length;
		}
	}

	public virtual void lineThree (string @string){
		if (canReceive3) {
			canReceive3 = false;
			line3 = @string;
			line3left = line3.Length;
		}
	}

	public virtual void lineFour (string @string){
		if (canReceive4) {
			canReceive4 = false;
			line4 = @string;
			line4left = line4.Length;
		}
	}

	/// <summary>
	/// Needs an AudioSource on the same object when talkSound is set, since each letter restarts
	/// the clip.
	/// </summary>
	public virtual IEnumerator TypeLineOne (){
		foreach (char letter in line1.ToCharArray()) {
			line1GUI.GetComponent<GUIText>().text += letter;
			if (talkSound) {
				GetComponent<AudioSource>().clip = talkSound;
				GetComponent<AudioSource>().Play();
			}
			yield return new WaitForSeconds (letterPause);
		}
		// Each follow-up line is typed only if its text is set when line one ends, and
		// StartCoroutine is yielded so the lines type one after another.
		if (line2 != null) yield return StartCoroutine(TypeLineTwo());
		if (line3 != null) yield return StartCoroutine(TypeLineThree());
		if (line4 != null) yield return StartCoroutine(TypeLineFour());
	}

	public virtual IEnumerator TypeLineTwo (){
		foreach (char letter in line2.ToCharArray()) {
			line2GUI.GetComponent<GUIText>().text += letter;
			if (talkSound) {
				GetComponent<AudioSource>().clip = talkSound;
				GetComponent<AudioSource>().Play();
			}
			yield return new WaitForSeconds (letterPause);
		}
	}

	public virtual IEnumerator TypeLineThree (){
		foreach (char letter in line3.ToCharArray()) {
			line3GUI.GetComponent<GUIText>().text += letter;
			if (talkSound) {
				GetComponent<AudioSource>().clip = talkSound;
				GetComponent<AudioSource>().Play();
			}
			yield return new WaitForSeconds (letterPause);
		}
	}

	public virtual IEnumerator TypeLineFour (){
		foreach (char letter in line4.ToCharArray()) {
			line4GUI.GetComponent<GUIText>().text += letter;
			if (talkSound) {
				GetComponent<AudioSource>().clip = talkSound;
				GetComponent<AudioSource>().Play();
			}
			yield return new WaitForSeconds (letterPause);
		}
	}

	/// <summary>
	/// Stored line texts stay set; the next lineOne clears them.
	/// </summary>
	public virtual void clearStrings (){
		StopAllCoroutines();
		line1GUI.GetComponent<GUIText>().text = null;
		line2GUI.GetComponent<GUIText>().text = null;
		line3GUI.GetComponent<GUIText>().text = null;
		line4GUI.GetComponent<GUIText>().text = null;
		canTalk = false;
		canReceive1 = true;
		canReceive2 = true;
		canReceive3 = true;
		canReceive4 = true;
	}

	public virtual void Main (){
	}
}
