using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scene's object pool (one per scene). Objects handed back through PL_GamePool are kept
/// inactive under a name; the PL_ calls reuse one kept under that name or load the prefab of
/// that name from Resources.
/// </summary>
[System.Serializable]
public class GamePool : MonoBehaviour
{
	private Dictionary<string, List<GameObject>> pond = new Dictionary<string, List<GameObject>>();

	public virtual void PL_GamePool(GameObject obj, string name)
	{
		obj.SetActive(false);
		if (!pond.ContainsKey(name)) pond[name] = new List<GameObject>();
		if (!pond[name].Contains(obj)) pond[name].Add(obj);
	}

	// 取出池中物件,沒有就從 Resources 產生;reused 表示是池中取出的
	private GameObject Take(string name, Vector3 pos, out bool reused)
	{
		GameObject obj = null;
		List<GameObject> list;
		if (pond.TryGetValue(name, out list))
			while (obj == null && list.Count > 0)
			{
				// Objects destroyed while kept (a scene change) are skipped.
				obj = list[0];
				list.RemoveAt(0);
			}
		reused = obj != null;
		if (!reused) obj = Instantiate(Resources.Load(name, typeof(GameObject))) as GameObject;
		obj.transform.position = pos;
		return obj;
	}

	/// <summary>
	/// REPLAY_N goes out at once, before the monster's Start, which needs what it finds.
	/// </summary>
	public virtual void PL_Monster(Vector3 pos, string name, int level)
	{
		bool reused;
		GameObject obj = Take(name, pos, out reused);
		obj.SetActive(true);
		obj.SendMessage("REPLAY_N", level);
	}

	public virtual void PL_Bullet(string name, Vector3 pos, Vector3 angles, Vector4 data, GameObject target)
	{
		bool reused;
		GameObject obj = Take(name, pos, out reused);
		obj.transform.rotation = Quaternion.Euler(angles);
		obj.SetActive(true);
		BulletNews GG = new BulletNews();
		GG.target = target;
		GG.Data = data;
		GG.name = name;
		obj.SendMessage("GetGunvalue", GG);
	}

	// 特效與掉落物:重用的送 REPLAY_N 重新開始
	private void Effect(string name, Vector3 pos, Vector3 angles)
	{
		bool reused;
		GameObject obj = Take(name, pos, out reused);
		obj.transform.rotation = Quaternion.Euler(angles);
		obj.SetActive(true);
		if (reused) obj.SendMessage("REPLAY_N", SendMessageOptions.DontRequireReceiver);
	}

	public virtual void PL_T0703(Vector3 pos, Vector3 angles) { Effect("T0703", pos, angles); }
	public virtual void PL_T0704(Vector3 pos, Vector3 angles) { Effect("T0704", pos, angles); }
	public virtual void PL_T0711(Vector3 pos, Vector3 angles) { Effect("T0711", pos, angles); }
	public virtual void PL_Money(Vector3 pos, Vector3 angles) { Effect("Money", pos, angles); }
	public virtual void PL_Supply(Vector3 pos, Vector3 angles) { Effect("Supply", pos, angles); }
}
