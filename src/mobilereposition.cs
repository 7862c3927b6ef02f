/*
 * On start, moves the object to the inspector's xPosition and yPosition while keeping its z,
 * writing the position back twice.
 */
using UnityEngine;

public class mobilereposition : MonoBehaviour {

	
	public float xPosition;
	public float yPosition;
	

	public virtual void Start () {
		Vector3 position = transform.position;
		position.x = xPosition;
		transform.position = position;
		position = transform.position;
		position.y = yPosition;
		transform.position = position;
	}

	
	public virtual void Main () {
	
	}
}
