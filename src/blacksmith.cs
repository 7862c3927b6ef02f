/*
 * Animates a two-frame loop. The counter runs at double speed, so each texture shows for half a
 * second and the loop resets every second.
 */
using UnityEngine;

[System.Serializable]
public class blacksmith : MonoBehaviour {

	public Texture blacksmith1;
	public Texture blacksmith2;
	private float counter;

	public blacksmith () {
	}

	public virtual void Update (){
		counter = counter + Time.deltaTime * 2;
		if (counter > 0 && counter < 1 && this.GetComponent<Renderer>().material.mainTexture != blacksmith1) {this.GetComponent<Renderer>().material.mainTexture = blacksmith1;}
		if (counter > 1 && counter < 2 && this.GetComponent<Renderer>().material.mainTexture != blacksmith2) {this.GetComponent<Renderer>().material.mainTexture = blacksmith2;}
		if (!(counter <= 2)) {counter = 0;}
	}
}
