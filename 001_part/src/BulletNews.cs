// SKELETON
using UnityEngine;

public class BulletNews {
	public GameObject target;
	public Vector4 Data;
	public string name;
}
