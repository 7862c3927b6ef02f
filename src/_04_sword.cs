using UnityEngine;

/// <summary>
/// Sword weapon on the "Weapon/TA_xx" prefabs, a child of the player while equipped. The Vector4
/// stats are x base value, y gain per level, z level cap, w base upgrade cost (as the shop reads
/// them); damage grows with the saved Weapon(Name)_Str level, knockback with the _Mag level.
/// </summary>
[System.Serializable]
public class _04_sword : MonoBehaviour
{
	public int Money;
	public string Name;
	public float Speed;		//每格揮擊動畫時間
	public int Type;
	public Vector4 weaponDamage;
	public Vector4 Repel;
	// 四個方向的揮擊畫格 (0 到 7)
	public Texture[] RTexture;
	public Texture[] LTexture;
	public Texture[] UTexture;
	public Texture[] DTexture;
	public AudioClip Sound;

	public virtual void RWeaponAnimation(int frame) { GetComponent<Renderer>().material.mainTexture = RTexture[frame]; }
	public virtual void LWeaponAnimation(int frame) { GetComponent<Renderer>().material.mainTexture = LTexture[frame]; }
	public virtual void UWeaponAnimation(int frame) { GetComponent<Renderer>().material.mainTexture = UTexture[frame]; }
	public virtual void DWeaponAnimation(int frame) { GetComponent<Renderer>().material.mainTexture = DTexture[frame]; }

	/// <summary>
	/// Undoes what playerweapons.strike turned on.
	/// </summary>
	public virtual void WeaponAnimationEnd()
	{
		GetComponent<Collider>().enabled = false;
		gameObject.SetActive(false);
	}

	// The player's AudioSource plays it, since the sword is hidden when the swing ends.
	public virtual void Playaudio()
	{
		transform.parent.GetComponent<AudioSource>().PlayOneShot(Sound);
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.tag == "enemy")
		{
			ES2Settings settings = transform.parent.GetComponent<_00_EasySave>().settings;
			Vector2 Data;
			Data.x = weaponDamage.x + weaponDamage.y * ES2.Load<int>("Protagonist.js?tag=Weapon" + Name + "_Str", settings);
			Data.y = Repel.x + Repel.y * ES2.Load<int>("Protagonist.js?tag=Weapon" + Name + "_Mag", settings);
			other.BroadcastMessage("takeDamage", Data, SendMessageOptions.DontRequireReceiver);
		}
	}
}
