/*
 * Shows the price string it is given, unchanged, on the assigned label.
 */
using UnityEngine;

public class Commodity : MonoBehaviour {
	
	public UILabel PriceText;
	
	private void Start(){
		
	}
	
	//-----書本GET價錢-----
	private void GetPrice(string GP){
		PriceText.text = GP;
	}
	
	
	private void Update(){
		
	}	
	
}
