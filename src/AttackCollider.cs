/*
 * Sends its stored attack value to GetInjured on a Player-tagged collider it touches, then hides
 * itself unless DoNotClose was called; GetAttack also hides it.
 */
using UnityEngine;

[System.Serializable]
public class AttackCollider : MonoBehaviour
{
	float Attack; bool AttackSwitch;

	public virtual void Start()
	{
	}

	public virtual void GetAttack(float GA)
	{
		Attack = GA;
		if (AttackSwitch == false) transform.gameObject.active = false;
	}

	public virtual void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player")
		{
			other.transform.SendMessageUpwards("GetInjured", Attack);
			if (AttackSwitch == false) transform.gameObject.active = false;
		}
	}

	public virtual void DoNotClose() => AttackSwitch = true;
}
