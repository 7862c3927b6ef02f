/*
 * Sells an item to the object named Player while it stays in this trigger and a touch lands in the
 * buy area, if PlayerPrefs money is at least price. A sale adds to PlayerPrefs under itemId and
 * broadcasts itemPrice and inventoryFix to the player; single purchases store 1 and deactivate the
 * seller.
 */
using UnityEngine;

[System.Serializable]
public partial class itemforpurchase : MonoBehaviour {
	
	public string itemId;
	public int price;
	public int quantity;
	public bool singlePurchase = true;

	public GameObject priceText;
	
	// A held touch buys once; it clears only when no finger is down.
	bool touching;
	
	public virtual void Update ()
	{
		if(Input.GetKeyDown ("e"))
			Start();
	}

	public virtual void OnTriggerStay (Collider other)
	{

		if(Input.touchCount >= 1)
		{
			foreach(Touch touch in Input.touches)
			{
				// Integer division sets the buy area: on a 1920 by 1080 screen it is x between 960
				// and 1440 and y below 720.
				if(touch.position.x > Screen.width/2)
				{
					if(touch.position.x < Screen.width/4*3)
					{
						if(touch.position.y < Screen.height/3*2)
						{
							if(other.name == "Player" && !touching)
							{
								touching = true;
								if(PlayerPrefs.GetFloat("money") >= price)
								{
									if(singlePurchase)
									{
										PlayerPrefs.SetFloat(itemId, 1);
										other.BroadcastMessage("itemPrice", price, SendMessageOptions.DontRequireReceiver);
										other.BroadcastMessage("inventoryFix", SendMessageOptions.DontRequireReceiver);
										gameObject.SetActive(false);
									}
									else
									{
										// Repeat items add quantity and stay active; another
										// purchase needs the touch lifted and made again.
										PlayerPrefs.SetFloat(itemId, PlayerPrefs.GetFloat(itemId) + quantity);
										other.BroadcastMessage("itemPrice", price, SendMessageOptions.DontRequireReceiver);
										other.BroadcastMessage("inventoryFix", SendMessageOptions.DontRequireReceiver);
									}
								}
							}
						}
					}
				}
			}
		}
		else
			touching = false;
	}
}
