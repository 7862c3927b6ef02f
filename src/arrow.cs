/*
 * Drives an arrow that, on its first collision, plays a short texture flicker, sticks to whatever
 * it hit and damages objects tagged "enemy". It destroys itself ten seconds after it starts
 * updating.
 */
using System;
using UnityEngine;

[Serializable]
public class arrow : MonoBehaviour {
		public Texture arrow1 ;
		public Texture arrow2 ;
		public Texture arrow3 ;
		public float weaponDamage =1;
		
		// 箭頭的生命週期
		private float lifeCounter ;
		
		private float counter ;
		
		private bool hit ;
		
		// Update is called once per frame
		public virtual void Update (){
			
			// Height is tied to depth: y = −z/10000 + 0.5, so z 2000 gives y 0.3.
			Vector3 pos = transform.position;
			pos.y = -transform.position.z/10000+0.5f;
			transform.position = pos;
			
			
			lifeCounter += Time.deltaTime;
			if(lifeCounter > 10) 
			UnityEngine.Object.Destroy(gameObject);
			
			if(hit == true){
			  // At 24 units per second, each one-unit window below lasts 1/24 s. The textures play
			  // as 1, 2, 3, 2, 1, 2, 3 and end on 2 after about 0.29 s. Exact whole numbers fall
			  // in no window.
			  counter += Time.deltaTime*24;
			  if(counter > 0 && counter <1 )
			 if(GetComponent<Renderer>().material.mainTexture != arrow1)
			  GetComponent<Renderer>().material.mainTexture = arrow1;
			  
			  if(counter > 1 && counter <2 )
			  if(GetComponent<Renderer>().material.mainTexture != arrow2)
			   GetComponent<Renderer>().material.mainTexture = arrow2;
			   
			   if(counter > 2 && counter <3 )
			   if(GetComponent<Renderer>().material.mainTexture != arrow3)
			   GetComponent<Renderer>().material.mainTexture = arrow3;
			   
			   if(counter > 3 && counter <4 )
			   if(GetComponent<Renderer>().material.mainTexture != arrow2)
			   GetComponent<Renderer>().material.mainTexture = arrow2;
			   
			   if(counter > 4 && counter <5 )
			   if(GetComponent<Renderer>().material.mainTexture != arrow1)
			   GetComponent<Renderer>().material.mainTexture = arrow1;
			   
			   if(counter > 5 && counter <6 )
			   if(GetComponent<Renderer>().material.mainTexture != arrow2)
			   GetComponent<Renderer>().material.mainTexture = arrow2;
			   
			    if(counter > 6 && counter <7 )
			    if(GetComponent<Renderer>().material.mainTexture != arrow3)
			   GetComponent<Renderer>().material.mainTexture = arrow3;
			   
			   if(counter > 7 )
			    if(GetComponent<Renderer>().material.mainTexture != arrow2){
			   GetComponent<Renderer>().material.mainTexture = arrow2;
			   hit = false;
			   }
			}
		}
		
		public virtual void OnCollisionEnter (Collision other){
			// Hitting anything but the player or a weapon stops the arrow: it becomes kinematic,
			// rides along as the hit object's child and turns into a trigger.
			if(other.collider.tag != "Player" && other.collider.tag != "weapon"){
			  if(!GetComponent<Rigidbody>().isKinematic)
			  GetComponent<Rigidbody>().velocity = new Vector3(0,0,0);
			  GetComponent<Rigidbody>().isKinematic = true;
			  transform.parent = other.transform;
			  
			  GetComponent<Collider>().isTrigger = true;
			}
			
			hit = true;
			if(other.collider.tag == "enemy"){
			 // The message reaches the hit collider's object and its children, and objects without
			 // a takeDamage receiver raise no error.
			 other.collider.BroadcastMessage("takeDamage", weaponDamage, SendMessageOptions.DontRequireReceiver);
			}
			// Disabling the collider means this is the only collision the arrow reacts to.
			GetComponent<Collider>().enabled = false;
		}
		
		public virtual void Main (){
		}
		
}
