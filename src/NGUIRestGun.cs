/*
 * Drives a weapon detail panel for either a knife or a gun, chosen by the GameObject's name. Name
 * is the selected prefab under Resources/Weapon and prefixes every per-weapon save key.
 * GetInformation changes Name, and UpdateArticlesNews then reads the prefab and the save to show
 * price or upgrade costs, stats and equip state. Purchases and upgrades subtract money, save it
 * with the new owned flag or level, and recolor cost labels through UpdatesPurchase. Start
 * refreshes once, then leaves only the gun panel active.
 */
using System;
using UnityEngine;

[Serializable]
public class NGUIRestGun : MonoBehaviour
{
	private void Start()
	{
		// Sets the default weapon by panel name: the knife panel starts on TA_01 and the gun panel
		// on TB_01.
		bool isKnife = base.transform.name == "NG_Weapon_Knife";
		if (isKnife)
		{
			this.Name = "TA_01";
		}
		bool isGun = base.transform.name == "NG_Weapon_Gun";
		if (isGun)
		{
			this.Name = "TB_01";
		}
		this.settings = base.transform.GetComponent<_00_EasySave>().settings;
		int value = ES2.Load<int>("Protagonist.js?tag=Money", this.settings);
		this.Moneytarget.text = value.ToString();
		this.UpdateArticlesNews();
		// The refresh runs before the knife panel deactivates itself, so its labels are already
		// filled while it is hidden.
		bool hideKnife = base.transform.name == "NG_Weapon_Knife";
		if (hideKnife)
		{
			base.gameObject.active = false;
		}
		bool showGun = base.transform.name == "NG_Weapon_Gun";
		if (showGun)
		{
			base.gameObject.active = true;
		}
	}

	public void GetStrengtheningMessage(GameObject GF)
	{
		Debug.Log("哪一把武器強化" + this.Name);
		// Current upgrade levels of the selected weapon; they set the price of the next step.
		int strLevel = ES2.Load<int>("Protagonist.js?tag=Weapon" + this.Name + "_Str", this.settings);
		int magLevel = ES2.Load<int>("Protagonist.js?tag=Weapon" + this.Name + "_Mag", this.settings);
		bool isAttackUpgrade = GF.name == "NG_UPMoney1";
		if (isAttackUpgrade)
		{
			Debug.Log("NG_UPMoney1");
			int money = ES2.Load<int>("Protagonist.js?tag=Money", this.settings);
			// The next attack level costs base + base × 0.3 × level, rounded. With base 100 at
			// level 2 it costs 160, and after buying, level 3 shows 190.
			bool canAfford = money >= Mathf.RoundToInt((float)(this.ATKStrMoney + this.ATKStrMoney * 0.3 * strLevel));
			if (canAfford)
			{
				money -= Mathf.RoundToInt((float)(this.ATKStrMoney + this.ATKStrMoney * 0.3 * strLevel));
				this.Moneytarget.text = money.ToString();
				ES2.Save<int>(money, "Protagonist.js?tag=Money", this.settings);
				strLevel++;
				ES2.Save<int>(strLevel, "Protagonist.js?tag=Weapon" + this.Name + "_Str", this.settings);
				// ATKN grows by ATKStrCoe, the same per-level gain UpdateArticlesNews applies.
				// Light green marks an upgraded stat, and once the level reaches ATKStrMAX the
				// UpdatesPurchase call hides ATKStr.
				this.ATKN += this.ATKStrCoe;
				this.ATK.text = this.ATKN.ToString();
				this.ATK.color = new Color(0.6f, 1f, 0.38f, 1f);
				this.ATKStrText.text = Mathf.RoundToInt((float)(this.ATKStrMoney + this.ATKStrMoney * 0.3 * strLevel)).ToString();
				this.UpdatesPurchase();
			}
		}
		bool isCapacityUpgrade = GF.name == "NG_UPMoney2";
		if (isCapacityUpgrade)
		{
			Debug.Log("NG_UPMoney2");
			int money = ES2.Load<int>("Protagonist.js?tag=Money", this.settings);
			// Capacity uses the same price formula, with CapacityStrMoney and the _Mag level.
			bool canAfford = money >= Mathf.RoundToInt((float)(this.CapacityStrMoney + this.CapacityStrMoney * 0.3 * magLevel));
			if (canAfford)
			{
				money -= Mathf.RoundToInt((float)(this.CapacityStrMoney + this.CapacityStrMoney * 0.3 * magLevel));
				this.Moneytarget.text = money.ToString();
				ES2.Save<int>(money, "Protagonist.js?tag=Money", this.settings);
				magLevel++;
				ES2.Save<int>(magLevel, "Protagonist.js?tag=Weapon" + this.Name + "_Mag", this.settings);
				this.CapacityN += this.CapacityStrCoe;
				this.Capacity.text = this.CapacityN.ToString();
				this.Capacity.color = new Color(0.6f, 1f, 0.38f, 1f);
				this.CapacityStrText.text = Mathf.RoundToInt((float)(this.CapacityStrMoney + this.CapacityStrMoney * 0.3 * magLevel)).ToString();
				this.UpdatesPurchase();
			}
		}
	}

	/// <summary>
	/// Re-reads levels and money, and hides an upgrade button once its level reaches its cap.
	/// Otherwise each cost label turns white when affordable and red when not.
	/// </summary>
	public void UpdatesPurchase()
	{
		int strLevel = ES2.Load<int>("Protagonist.js?tag=Weapon" + this.Name + "_Str", this.settings);
		int magLevel = ES2.Load<int>("Protagonist.js?tag=Weapon" + this.Name + "_Mag", this.settings);
		int money = ES2.Load<int>("Protagonist.js?tag=Money", this.settings);
		bool attackMaxed = strLevel >= this.ATKStrMAX;
		if (attackMaxed)
		{
			this.ATKStr.active = false;
		}
		else
		{
			bool canAffordAttack = money >= Mathf.RoundToInt((float)(this.ATKStrMoney + this.ATKStrMoney * 0.3 * strLevel));
			if (canAffordAttack)
			{
				this.ATKStrText.color = Color.white;
			}
			else
			{
				this.ATKStrText.color = Color.red;
			}
			bool canAffordCapacity = money >= Mathf.RoundToInt((float)(this.CapacityStrMoney + this.CapacityStrMoney * 0.3 * magLevel));
			if (canAffordCapacity)
			{
				this.CapacityStrText.color = Color.white;
			}
			else
			{
				this.CapacityStrText.color = Color.red;
			}
		}
		bool capacityMaxed = magLevel >= this.CapacityStrMAX;
		if (capacityMaxed)
		{
			this.CapacityStr.active = false;
		}
		else
		{
			bool canAffordAttack = money >= Mathf.RoundToInt((float)(this.ATKStrMoney + this.ATKStrMoney * 0.3 * strLevel));
			if (canAffordAttack)
			{
				this.ATKStrText.color = Color.white;
			}
			else
			{
				this.ATKStrText.color = Color.red;
			}
			bool canAffordCapacity = money >= Mathf.RoundToInt((float)(this.CapacityStrMoney + this.CapacityStrMoney * 0.3 * magLevel));
			if (canAffordCapacity)
			{
				this.CapacityStrText.color = Color.white;
			}
			else
			{
				this.CapacityStrText.color = Color.red;
			}
		}
	}

	public void GetActive()
	{
		base.gameObject.active = false;
	}

	/// <summary>
	/// Saves the shown weapon as the equipped knife or gun. The refresh then hides EquTarget, since
	/// the saved name now matches.
	/// </summary>
	public void GetSelectProps()
	{
		bool isKnife = base.transform.name == "NG_Weapon_Knife";
		if (isKnife)
		{
			ES2.Save<string>(this.Name, "Protagonist.js?tag=Knife", this.settings);
		}
		bool isGun = base.transform.name == "NG_Weapon_Gun";
		if (isGun)
		{
			ES2.Save<string>(this.Name, "Protagonist.js?tag=Gun", this.settings);
		}
		this.UpdateArticlesNews();
	}

	public void GetbuyGoods()
	{
		int money = ES2.Load<int>("Protagonist.js?tag=Money", this.settings);
		// BuyMoneyN is the price set by the last UpdateArticlesNews, so that refresh must have run
		// for the current Name. The owned flag _Get becomes 1 only when money covers the price.
		bool canAfford = money >= this.BuyMoneyN;
		if (canAfford)
		{
			money -= this.BuyMoneyN;
			this.Moneytarget.text = money.ToString();
			this.Moneytarget.color = Color.white;
			ES2.Save<int>(money, "Protagonist.js?tag=Money", this.settings);
			ES2.Save<int>(1, "Protagonist.js?tag=Weapon" + this.Name + "_Get", this.settings);
		}
		this.UpdateArticlesNews();
	}

	public void GetInformation(GameObject GF)
	{
		// The clicked object's name becomes Name, so it must match a prefab under
		// Resources/Weapon. The highlight moves to the clicked position and its sprite is
		// re-enabled to refresh.
		this.Name = GF.name;
		this.targetOgj.transform.position = GF.transform.position;
		this.target.enabled = false;
		this.target.enabled = true;
		this.UpdateArticlesNews();
	}

	private void UpdateArticlesNews()
	{
		// All action elements start hidden and are shown again below according to owned state and
		// level caps.
		this.EquTarget.active = false;
		this.BuyTarget.active = false;
		this.BuyMoney.active = false;
		this.ATKStr.active = false;
		this.CapacityStr.active = false;
		int money = ES2.Load<int>("Protagonist.js?tag=Money", this.settings);
		GameObject weapon = Resources.Load<GameObject>("Weapon/" + this.Name);
		// The PlayerPrefs flag records that this weapon's ES2 owned, attack and capacity keys were
		// set to 0. Because the flag is checked first, that reset happens once per weapon.
		int initialized = PlayerPrefs.GetInt("Weapon" + this.Name);
		bool firstTime = initialized == 0;
		if (firstTime)
		{
			initialized = 1;
			PlayerPrefs.SetInt("Weapon" + this.Name, initialized);
			ES2.Save<int>(0, "Protagonist.js?tag=Weapon" + this.Name + "_Get", this.settings);
			ES2.Save<int>(0, "Protagonist.js?tag=Weapon" + this.Name + "_Str", this.settings);
			ES2.Save<int>(0, "Protagonist.js?tag=Weapon" + this.Name + "_Mag", this.settings);
		}
		int count = ES2.Load<int>("Protagonist.js?tag=Weapon" + this.Name + "_Get", this.settings);
		bool notOwned = count == 0;
		// An unowned weapon shows its price from the prefab's Money, in red when unaffordable. An
		// owned weapon shows both upgrades, and EquTarget appears only when it is not the saved
		// Knife or Gun choice.
		if (notOwned)
		{
			this.BuyTarget.active = true;
			this.BuyMoney.active = true;
			bool isGun = base.transform.name == "NG_Weapon_Gun";
			if (isGun)
			{
				this.BuyMoneyN = weapon.GetComponent<_04_Gun>().Money;
			}
			bool isKnife = base.transform.name == "NG_Weapon_Knife";
			if (isKnife)
			{
				this.BuyMoneyN = weapon.GetComponent<_04_sword>().Money;
			}
			bool canAfford = money >= this.BuyMoneyN;
			if (canAfford)
			{
				this.BuyMoneyText.color = Color.white;
			}
			else
			{
				this.BuyMoneyText.color = Color.red;
			}
			this.BuyMoneyText.text = this.BuyMoneyN.ToString();
		}
		else
		{
			this.BuyTarget.active = false;
			this.BuyMoney.active = false;
			this.ATKStr.active = true;
			this.CapacityStr.active = true;
			bool isKnife = base.transform.name == "NG_Weapon_Knife";
			// A panel named neither knife nor gun compares Name against an empty string.
			string equipped;
			if (isKnife)
			{
				equipped = ES2.Load<string>("Protagonist.js?tag=Knife", this.settings);
			}
			else
			{
				equipped = string.Empty;
			}
			bool isGun = base.transform.name == "NG_Weapon_Gun";
			if (isGun)
			{
				equipped = ES2.Load<string>("Protagonist.js?tag=Gun", this.settings);
			}
			bool isEquipped = equipped == this.Name;
			if (isEquipped)
			{
				this.EquTarget.active = false;
			}
			else
			{
				this.EquTarget.active = true;
			}
		}
		bool showGun = base.transform.name == "NG_Weapon_Gun";
		if (showGun)
		{
			this.name.key = weapon.GetComponent<_04_Gun>().Name.ToString();
			// Turning the UILocalize off and on applies the new key.
			this.name.enabled = false;
			this.name.enabled = true;
			this.ReloadSpeed.text = weapon.GetComponent<_04_Gun>().ReWait.ToString();
			this.ShootingSpeed.text = weapon.GetComponent<_04_Gun>().Spacing.ToString();
			this.Repel.text = weapon.GetComponent<_04_Gun>().Repel.ToString();
			int type = weapon.GetComponent<_04_Gun>().Type;
			// Types 1, 2 and 3 map to the single-shot, shotgun and penetrate keys; any other type
			// leaves the previous Type key in place.
			if (type != 1)
			{
				if (type != 2)
				{
					if (type == 3)
					{
						this.Type.key = "k_GPenetrate";
						this.Type.enabled = false;
						this.Type.enabled = true;
					}
				}
				else
				{
					this.Type.key = "k_GShotgun";
					this.Type.enabled = false;
					this.Type.enabled = true;
				}
			}
			else
			{
				this.Type.key = "k_GSingleShot";
				this.Type.enabled = false;
				this.Type.enabled = true;
			}
		}
		bool showKnife = base.transform.name == "NG_Weapon_Knife";
		if (showKnife)
		{
			this.name.key = weapon.GetComponent<_04_sword>().Name.ToString();
			this.name.enabled = false;
			this.name.enabled = true;
			// Knife speed is shown multiplied by 6, so a Speed of 0.5 reads as 3.
			float speed = weapon.GetComponent<_04_sword>().Speed * 6f;
			this.ShootingSpeed.text = speed.ToString();
			int type = weapon.GetComponent<_04_sword>().Type;
			if (type != 1)
			{
				if (type != 2)
				{
					if (type == 3)
					{
						this.Type.key = "k_GDuplex";
						this.Type.enabled = false;
						this.Type.enabled = true;
					}
				}
				else
				{
					this.Type.key = "k_GHeavy";
					this.Type.enabled = false;
					this.Type.enabled = true;
				}
			}
			else
			{
				this.Type.key = "k_GFast";
				this.Type.enabled = false;
				this.Type.enabled = true;
			}
		}
		// weaponDamage holds x as base attack, y as gain per level, z as level cap and w as base
		// price. With (10, 2, 5, 100) at level 3, ATK shows 16, the cap is 5 and the next step
		// costs 190.
		Vector4 stats = new Vector4(0f, 0f, 0f, 0f);
		bool gunDamage = base.transform.name == "NG_Weapon_Gun";
		if (gunDamage)
		{
			stats = weapon.GetComponent<_04_Gun>().weaponDamage;
		}
		bool knifeDamage = base.transform.name == "NG_Weapon_Knife";
		if (knifeDamage)
		{
			stats = weapon.GetComponent<_04_sword>().weaponDamage;
		}
		this.ATKStrCoe = stats.y;
		count = ES2.Load<int>("Protagonist.js?tag=Weapon" + this.Name + "_Str", this.settings);
		// strLevel keeps the attack level because count is reused below for the capacity level.
		int strLevel = count;
		stats.x += stats.y * count;
		this.ATKN = stats.x;
		this.ATK.text = stats.x.ToString();
		bool attackUpgraded = count != 0;
		if (attackUpgraded)
		{
			this.ATK.color = new Color(0.6f, 1f, 0.38f, 1f);
		}
		else
		{
			this.ATK.color = Color.white;
		}
		this.ATKStrMAX = Mathf.RoundToInt(stats.z);
		// At the cap the attack button is hidden and ATKStrMoney keeps its earlier value.
		bool attackBelowMax = count < stats.z;
		if (attackBelowMax)
		{
			this.ATKStrMoney = Mathf.RoundToInt(stats.w);
			this.ATKStrText.text = Mathf.RoundToInt((float)(this.ATKStrMoney + this.ATKStrMoney * 0.3 * count)).ToString();
		}
		else
		{
			this.ATKStr.active = false;
		}
		// Capacity uses the same x/y/z/w layout, read from MagazineNumber for a gun and from Repel
		// for a knife.
		bool gunCapacity = base.transform.name == "NG_Weapon_Gun";
		if (gunCapacity)
		{
			stats = weapon.GetComponent<_04_Gun>().MagazineNumber;
		}
		bool knifeCapacity = base.transform.name == "NG_Weapon_Knife";
		if (knifeCapacity)
		{
			stats = weapon.GetComponent<_04_sword>().Repel;
		}
		this.CapacityStrCoe = stats.y;
		count = ES2.Load<int>("Protagonist.js?tag=Weapon" + this.Name + "_Mag", this.settings);
		stats.x += stats.y * count;
		this.CapacityN = stats.x;
		this.Capacity.text = stats.x.ToString();
		bool capacityUpgraded = count != 0;
		if (capacityUpgraded)
		{
			this.Capacity.color = new Color(0.6f, 1f, 0.38f, 1f);
		}
		else
		{
			this.Capacity.color = Color.white;
		}
		this.CapacityStrMAX = Mathf.RoundToInt(stats.z);
		bool capacityBelowMax = count < stats.z;
		if (capacityBelowMax)
		{
			this.CapacityStrMoney = Mathf.RoundToInt(stats.w);
			this.CapacityStrText.text = Mathf.RoundToInt((float)(this.CapacityStrMoney + this.CapacityStrMoney * 0.3 * count)).ToString();
		}
		else
		{
			this.CapacityStr.active = false;
		}
		// The final colors compare money with the next attack and capacity prices, using the
		// levels read above.
		bool canAffordAttack = money >= Mathf.RoundToInt((float)(this.ATKStrMoney + this.ATKStrMoney * 0.3 * strLevel));
		if (canAffordAttack)
		{
			this.ATKStrText.color = Color.white;
		}
		else
		{
			this.ATKStrText.color = Color.red;
		}
		bool canAffordCapacity = money >= Mathf.RoundToInt((float)(this.CapacityStrMoney + this.CapacityStrMoney * 0.3 * count));
		if (canAffordCapacity)
		{
			this.CapacityStrText.color = Color.white;
		}
		else
		{
			this.CapacityStrText.color = Color.red;
		}
	}

	public UILabel Moneytarget;

	public GameObject targetOgj;

	public UISprite target;

	public GameObject BuyTarget;

	public GameObject BuyMoney;

	public UILabel BuyMoneyText;

	public GameObject EquTarget;

	public UILocalize name;

	public UILabel ATK;

	public GameObject ATKStr;

	public UILabel ATKStrText;

	public UILabel Capacity;

	public GameObject CapacityStr;

	public UILabel CapacityStrText;

	public UILabel ReloadSpeed;

	public UILabel ShootingSpeed;

	public UILabel Repel;

	public UILocalize Type;

	private ES2Settings settings;

	/// <summary>
	/// Prefab name of the shown weapon and the prefix of its save keys; set in Start and
	/// GetInformation.
	/// </summary>
	private string Name;

	/// <summary>
	/// Purchase price, assigned only while the weapon is unowned.
	/// </summary>
	private int BuyMoneyN;

	private int ATKStrMoney;

	private int ATKStrMAX;

	/// <summary>
	/// ATKStrCoe is the per-level attack gain and ATKN the displayed attack; they let an upgrade
	/// update the label without reloading the prefab.
	/// </summary>
	private float ATKStrCoe;

	private float ATKN;

	private int CapacityStrMoney;

	private int CapacityStrMAX;

	private float CapacityStrCoe;

	private float CapacityN;
}
