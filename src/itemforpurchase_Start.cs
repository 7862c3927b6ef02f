using UnityEngine;

public partial class itemforpurchase : MonoBehaviour {
	// Shows the price and hides a single item already bought; the e key reruns it.
	public virtual void Start ()
	{
		priceText.GetComponent<TextMesh>().text = price.ToString();
		if(singlePurchase && PlayerPrefs.GetFloat(itemId) != 0)
			gameObject.SetActive(false);
	}
}
