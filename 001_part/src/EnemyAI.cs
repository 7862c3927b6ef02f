// SKELETON
using UnityEngine;

public class EnemyAI : MonoBehaviour {
	public virtual void GetFPS (float fps) {}
}
