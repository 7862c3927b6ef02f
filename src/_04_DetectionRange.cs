/// <summary>
/// Trigger that reports the first entered enemy-tagged object to the stored gun via GetEnemyTarget,
/// then deactivates itself; GetGun must run first.
/// </summary>
public class _04_DetectionRange : UnityEngine.MonoBehaviour
{
	private UnityEngine.GameObject target;
	public _04_DetectionRange()
	{
	}
	public virtual void GetGun(UnityEngine.GameObject gun)
	{
		this.target = gun;
	}
	public virtual void OnTriggerEnter(UnityEngine.Collider other)
	{
		if (other.tag == "enemy")
		{
			target.SendMessageUpwards("GetEnemyTarget", other.gameObject);
			this.transform.gameObject.active = false;
		}
	}
}
