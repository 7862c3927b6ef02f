using UnityEngine;

/// <summary>
/// What GamePool.PL_Bullet hands a bullet or missile through GetGunvalue: its target, its Data
/// (x damage, y speed, z knockback, w 1 for homing) and the name it goes back to the pool under.
/// </summary>
[System.Serializable]
public class BulletNews
{
	public GameObject target;
	public Vector4 Data;
	public string name;
}
