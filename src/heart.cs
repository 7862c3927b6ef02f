/*
 * Pushes a pickup in a random horizontal direction when it starts, ties its height to its depth
 * each frame, and pulls it toward the object named Player once close; REPLAY_N rerolls its
 * horizontal speed.
 */
using UnityEngine;

[System.Serializable]
public class heart : MonoBehaviour {
	
	private GameObject target;
	
	public virtual void Start ()
	{
		target = GameObject.Find("Player");
		this.GetComponent<Rigidbody>().AddForce(Random.Range(-600,600), 0, Random.Range(-600,600));
	}
	
	public virtual void Update ()
	{
		Vector3 pos = transform.position;
		// z of 5000 gives y of 0; z of 0 gives 0.5.
		pos.y = -transform.position.z/10000 + 0.5f;
		transform.position = pos;
		
		if(target != null)
		{
			float distanceSqr = (target.transform.position - transform.position).sqrMagnitude;
			// This is a squared distance, so the pull starts within about 5.1 units.
			if(distanceSqr <= 26)
			{// when close enough, collect
				Vector3 dirv = target.transform.position-transform.position;
				dirv.Normalize();
				this.GetComponent<Rigidbody>().AddForce(dirv*3000*Time.deltaTime);
			}
		}
	}
	
	public virtual void REPLAY_N ()
	{
		Vector3 velocity = this.GetComponent<Rigidbody>().velocity;
		velocity.x = Random.Range(-20, 20);
		this.GetComponent<Rigidbody>().velocity = velocity;
		velocity = this.GetComponent<Rigidbody>().velocity;
		velocity.z = Random.Range(-20, 20);
		this.GetComponent<Rigidbody>().velocity = velocity;
	}
}
