using UnityEngine;

public class mobilereposition : MonoBehaviour {

	
	public float xPosition;
	public float yPosition;
	

	/// <summary>
	/// Moves the object to the inspector's x and y once at start, leaving z unchanged.
	/// </summary>
	public virtual void Start () {
		float num = xPosition;
		
		Vector3 position = transform.position;
		position.x = num;
		transform.position = position;
		var num2 = yPosition;
		
		position = transform.position;
		position.y = num2;
		transform.position = position;
	}

	
	public virtual void Main () {
	
	}
}
