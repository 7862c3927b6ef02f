/*
 * Picks spawn points. Start stores the direct children Bone001 to Bone004 in slots 0 to 3.
 * GetStudentsblame picks a random point within Bone001–Bone002 on x and Bone001–Bone003 on z, then
 * hands it, the name and the level to gamePool.PL_Monster. When a Player enters its trigger, the
 * Enemy object receives ReturnPlayPos with this spawner.
 */
using System;
public class _02_GenMonster : UnityEngine.MonoBehaviour
{
	private UnityEngine.GameObject[] Bone;
	private float xxx;
	private float BoneX;
	private float BoneZ;
	private UnityEngine.GameObject Enemy;
	private GamePool gamePool;
	private int Level;
	public _02_GenMonster()
	{
		this.Bone = new UnityEngine.GameObject[4];
	}
	public virtual void Start()
	{
		this.Enemy = UnityEngine.GameObject.Find("Enemy");
		this.gamePool = UnityEngine.Object.FindObjectOfType<GamePool>();
		foreach (UnityEngine.Transform Parts in this.transform)
		{
			if (Parts.name == "Bone001")
			{
				this.Bone[0] = Parts.gameObject;
			}
			if (Parts.name == "Bone002")
			{
				this.Bone[1] = Parts.gameObject;
			}
			if (Parts.name == "Bone003")
			{
				this.Bone[2] = Parts.gameObject;
			}
			if (Parts.name == "Bone004")
			{
				this.Bone[3] = Parts.gameObject;
			}
		}
	}
	public virtual void GetStudentsblame(string GS)
	{
		this.BoneX = UnityEngine.Random.Range(this.Bone[0].transform.position.x, this.Bone[1].transform.position.x);
		this.BoneZ = UnityEngine.Random.Range(this.Bone[0].transform.position.z, this.Bone[2].transform.position.z);
		// Level stays 0 until GetLevelLevel is called; Start must have filled Bone first.
		this.gamePool.PL_Monster(new UnityEngine.Vector3(BoneX, 2.71f, BoneZ), GS, this.Level);
	}
	public virtual void GetLevelLevel(int GLL)
	{
		this.Level = GLL;
	}
	public virtual void OnTriggerEnter(UnityEngine.Collider other)
	{
		if (other.gameObject.tag == "Player")
		{
			this.Enemy.SendMessageUpwards("ReturnPlayPos", this.transform.gameObject);
		}
	}
}
