/*
 * Slides a cloud along x at GOSpeed units per second and fades its material alpha in and then out.
 * After GOTime seconds it snaps the cloud back to where it started and repeats. Awake copies the
 * cycle length and Start records the start position. A single timer in Update picks the fade
 * direction and triggers the reset.
 */
using System;
using UnityEngine;

[Serializable]
public class DriftingCloud : MonoBehaviour {
		public float GOTime;
		public float GOSpeed;
		
		private Vector3 RBox ;
		private float GOTimN ;
		private Vector3 GOposPOSN ;
		private float GOTimX ;
		private bool StageSwitch=true ;
		
		public virtual void Awake (){
		  GOTimX = GOTime;
		}

		public virtual void Start (){
		 GOposPOSN = transform.position ;
		}
		
		
		public virtual void Update (){
			// 同步雲層速度
			Vector3 pos = transform.position;
			pos.x +=Time.deltaTime*GOSpeed;
			transform.position = pos;
			GOTimN +=Time.deltaTime*1;
			// 雲層消退
				if(StageSwitch == true){
					if(transform.GetComponent<Renderer>().material.color.a < 1){
						Color c = transform.GetComponent<Renderer>().material.color;
						c.a += Time.deltaTime*0.2f;
						transform.GetComponent<Renderer>().material.color = c;
					}
				}else{
					if(transform.GetComponent<Renderer>().material.color.a >= 0){
						Color c = transform.GetComponent<Renderer>().material.color;
						c.a -= Time.deltaTime*0.2f;
						transform.GetComponent<Renderer>().material.color = c;
						
					}
					
				}
				// Fading out starts five seconds before the reset, and 5 s × 0.2 per second = 1,
				// so an opaque cloud reaches zero alpha just as it jumps back. For example, GOTime
				// 20 gives 15 s of fade-in and 5 s of fade-out.
				if(StageSwitch == true){
					if(GOTimN >= GOTimX - 5)
					StageSwitch = false;
				}
				
				
				// Restoring StageSwitch here restarts the fade-in for the next pass.
				if(GOTimN >= GOTimX){//消失後重新出現
				transform.position = GOposPOSN;
				GOTimN = 0;
				GOTimX = GOTime;
				StageSwitch = true;
				
				
				}
		}
		
		public virtual void OnDrawGizmosSelected (){
		 RBox.y = 200;
		 RBox.x = transform.position.y;
		 RBox.z = transform.position.y*0.7f;
		 
		 
		 Vector3 GOposPOS = transform.position ;
		 // This marks where the cloud will be after one full cycle: current x plus GOSpeed ×
		 // GOTime.
		 GOposPOS.x = transform.position.x + GOSpeed*GOTime ;
		
		 Gizmos.DrawLine (transform.position,GOposPOS);
		 // The colour is set after DrawLine, so the red only affects the cube.
		 Gizmos.color = new Color(1f,0f,0f,0.5f);
		 Gizmos.DrawCube(GOposPOS,transform.localScale);
		}
		
		public virtual void Main (){
		}
		
}
