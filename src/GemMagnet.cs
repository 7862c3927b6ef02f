/*
 * A dropped gem that is pushed in a random horizontal direction when it spawns. It is then pulled
 * toward the object named Player once it comes within about 5.1 units. REPLAY_N scatters it again
 * by replacing its x and z velocity with random values.
 */
using UnityEngine;

[System.Serializable]
public class GemMagnet : MonoBehaviour {

	private GameObject target;

	public GemMagnet () {
	}

	public virtual void Start (){
		target = GameObject.Find("Player");
		this.GetComponent<Rigidbody>().AddForce(Random.Range(-600,600),0,Random.Range(-600,600));
	}

	public virtual void Update (){
		float posY = -this.transform.position.z / 10000f + 0.5f;
		this.transform.position = new Vector3(this.transform.position.x,posY,this.transform.position.z);
		if (target != null) {
		var offset = target.transform.position - this.transform.position;
		var sqrLen = offset.sqrMagnitude;
		// Comparing the squared length avoids a square root, and 26 matches a radius of roughly
		// 5.1.
		if (sqrLen <= 26) {
		var force = (target.transform.position - transform.position);
		force.Normalize();
		this.GetComponent<Rigidbody>().AddForce(force * 3000 * Time.deltaTime);
		}
		}
	}

	public virtual void REPLAY_N (){
		Vector3 scatter = this.GetComponent<Rigidbody>().velocity;
		scatter.x = Random.Range(-20,20);
		this.GetComponent<Rigidbody>().velocity = scatter;
		scatter = this.GetComponent<Rigidbody>().velocity;
		scatter.z = Random.Range(-20,20);
		this.GetComponent<Rigidbody>().velocity = scatter;
	}
}
