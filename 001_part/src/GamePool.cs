// SKELETON
using UnityEngine;

public class GamePool : MonoBehaviour {
	public virtual void PL_GamePool (GameObject obj, string name) {}
	public virtual void PL_Monster (Vector3 pos, string name, int level) {}
	public virtual void PL_Bullet (string name, Vector3 pos, Vector3 angles, Vector4 data, GameObject target) {}
	public virtual void PL_T0703 (Vector3 pos, Vector3 angles) {}
	public virtual void PL_T0704 (Vector3 pos, Vector3 angles) {}
	public virtual void PL_T0711 (Vector3 pos, Vector3 angles) {}
	public virtual void PL_Money (Vector3 pos, Vector3 angles) {}
	public virtual void PL_Supply (Vector3 pos, Vector3 angles) {}
}
