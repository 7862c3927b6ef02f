/*
 * Sets the y position from z at start, so objects further along z sit lower; if not static, it
 * keeps y equal to the parent's each frame.
 */
using UnityEngine;

[System.Serializable]
public class yposition : MonoBehaviour
{
	public bool staticPosition= true;

	public virtual void Start (){
		// For example, z = 5000 gives y = -0.5 + 0.5 = 0.
		transform.position = new Vector3 (transform.position.x, -transform.position.z / 10000 + 0.5f, transform.position.z);
		if (staticPosition)
			Destroy(this);
	}

	public virtual void Update (){
		transform.position = new Vector3 (transform.position.x, transform.parent.position.y, transform.position.z);
	}

	public virtual void Main (){
	}
}
