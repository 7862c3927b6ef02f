// SKELETON
using UnityEngine;

public class _04_sword : MonoBehaviour {
	public int Money;
	public string Name;
	public float Speed;
	public int Type;
	public Vector4 weaponDamage;
	public Vector4 Repel;
}
