/*
 * Computes a sum of five linearly growing amounts when the component starts, then logs it to the
 * console.
 */
using UnityEngine;

[System.Serializable]
public class ScoreReporter : MonoBehaviour
{
	public virtual void Start (){
		int baseAmount= 19200;
		int periods= 5;
		float growthRate= 0.3f;
		int total= 0;
		// Sums 19200 × (1 + 0.3 × step) for steps 0 to 4, which gives 153600.
		for(int step = 0; step < periods; step++) {
			// Each term here is a whole number, so the int cast loses nothing.
			total = (int)(total + (baseAmount + baseAmount * growthRate * step));
		}
		Debug.Log ("需要" + total + "$");
	}

	public virtual void Main (){
	}
}
