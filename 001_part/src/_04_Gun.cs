// SKELETON
using UnityEngine;

public class _04_Gun : MonoBehaviour {
	public int Money;
	public string Name;
	public float ReWait;
	public float Spacing;
	public Vector4 Repel;
	public int Type;
	public Vector4 weaponDamage;
	public Vector4 MagazineNumber;
	public AudioClip Gun2_Fire;
	public AudioClip Gun2_Replace;
}
