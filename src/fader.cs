/*
 * A full-screen GUITexture overlay that clears at the start of a scene and darkens again for scene
 * changes and game over. Start makes it opaque, and Update then lowers alpha by one per second
 * until it is clear and hidden. FastFadeOut and setGameOver show it again and raise alpha, and
 * game over ends in resetGame.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class fader : MonoBehaviour {

	private bool fadeIn = true;
	private bool fadeOut;
	private bool fastFadeOut;
	private bool gameOver;
	private GameObject gameOverText;

	public fader () {
	}

	public virtual void Start (){
		// Looked up by path once here, since resetGame needs it later.
		gameOverText = GameObject.Find("permanentobjects/GUI/youdiedtext");
		this.GetComponent<GUITexture>().enabled = true;
		Color startColor = this.GetComponent<GUITexture>().color;
		startColor.a = 1;
		this.GetComponent<GUITexture>().color = startColor;
	}

	public virtual void Update (){
		if (fadeIn) {
			Color fadeColor = this.GetComponent<GUITexture>().color;
			fadeColor.a = this.GetComponent<GUITexture>().color.a - Time.deltaTime / 1;
			this.GetComponent<GUITexture>().color = fadeColor;
			if (!(this.GetComponent<GUITexture>().color.a > 0)) {
				fadeIn = false;
				this.GetComponent<GUITexture>().enabled = false;
				Color clearColor = this.GetComponent<GUITexture>().color;
				clearColor.a = 0;
				this.GetComponent<GUITexture>().color = clearColor;
			}
		}
		if (fastFadeOut) {
			Color fadeColor = this.GetComponent<GUITexture>().color;
			fadeColor.a = this.GetComponent<GUITexture>().color.a + Time.deltaTime * 1;
			this.GetComponent<GUITexture>().color = fadeColor;
			if (this.GetComponent<GUITexture>().color.a >= 0.5f) {fadeOut = false;}
		}
		// Starting from clear, alpha reaches 0.5 after half a second. The flag is cleared before
		// resetGame starts, so the coroutine starts only once.
		if (gameOver) {
			Color fadeColor = this.GetComponent<GUITexture>().color;
			fadeColor.a = this.GetComponent<GUITexture>().color.a + Time.deltaTime;
			this.GetComponent<GUITexture>().color = fadeColor;
			if (!(this.GetComponent<GUITexture>().color.a < 0.5f)) {
				gameOver = false;
				StartCoroutine(resetGame());
			}
		}
	}

	public virtual void FastFadeOut (){
		fastFadeOut = true;
		this.GetComponent<GUITexture>().enabled = true;
	}

	public virtual void setGameOver (){
		gameOver = true;
		this.GetComponent<GUITexture>().enabled = true;
	}

	/// <summary>
	/// Shows the game-over text for two seconds, hides it, then loads the playerhouse scene.
	/// </summary>
	public virtual IEnumerator resetGame (){
		gameOverText.GetComponent<GUIText>().enabled = true;
		yield return new WaitForSeconds (2);
		gameOverText.GetComponent<GUIText>().enabled = false;
		Application.LoadLevel("playerhouse");
	}
}
