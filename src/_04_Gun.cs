using UnityEngine;

/// <summary>
/// Gun weapon on the "Weapon/TB_xx" prefabs, a child of the player while equipped. The Vector4
/// stats are x base value, y gain per level, z level cap, w base upgrade cost (as the shop reads
/// them). magicShot fires Bullet through the GamePool at the enemy the child _04_DetectionRange
/// last reported.
/// </summary>
[System.Serializable]
public class _04_Gun : MonoBehaviour
{
	public int Money;
	public string Name;
	public float ReWait;		//換彈匣時間
	public float Spacing;		//射擊間隔
	public float Repel;
	public int Type;
	public Vector4 weaponDamage;
	public Vector4 MagazineNumber;
	public AudioClip Gun2_Fire;
	public AudioClip Gun2_Replace;
	public string Bullet;		//子彈在池中的名字
	public float BulletSpeed;
	public bool Track;			//追蹤
	private GameObject target;
	private GameObject range;

	// Awake, so the range knows its gun even when the first shot comes with the first activation.
	public virtual void Awake()
	{
		foreach (Transform T in transform)
		{
			_04_DetectionRange DR = T.GetComponent<_04_DetectionRange>();
			if (DR != null)
			{
				range = T.gameObject;
				DR.GetGun(gameObject);
			}
		}
	}

	public virtual void GetEnemyTarget(GameObject enemy)
	{
		target = enemy;
	}

	/// <summary>
	/// dir is the facing 1 right, 2 left, 3 up, 4 down, 5 up-right, 6 up-left, 7 down-left,
	/// 8 down-right; with x at -90 the bullet's local down points along heading y.
	/// </summary>
	public virtual void magicShot(int dir)
	{
		float[] heading = { 90, 270, 0, 180, 45, 315, 225, 135 };
		ES2Settings settings = transform.parent.GetComponent<_00_EasySave>().settings;
		Vector4 Data;
		Data.x = weaponDamage.x + weaponDamage.y * ES2.Load<int>("Protagonist.js?tag=Weapon" + Name + "_Str", settings);
		Data.y = BulletSpeed;
		Data.z = Repel;
		Data.w = Track ? 1 : 0;
		if (target != null && (!target.activeInHierarchy || !target.GetComponent<Collider>().enabled)) target = null;
		GamePool gamePool = FindObjectOfType<GamePool>();
		gamePool.PL_Bullet(Bullet, transform.parent.position, new Vector3(-90, heading[dir - 1], 0), Data, target);
		if (range != null) range.SetActive(true);
	}
}
