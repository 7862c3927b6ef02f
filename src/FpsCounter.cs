/*
 * Measures frames per second over half-second windows of real time and draws the rounded value as
 * an outlined label near the lower left. ONOFF_FPS pauses both the counting and the drawing.
 * Layout is given in a 1280×800 reference space, which Awake scales to the actual screen.
 */
using System;
using UnityEngine;

[Serializable]
public class FpsCounter : MonoBehaviour {
		private float FPS;
		private float FPS_OpenTime ;
		
		
		private int i_Frames;
		private float f_UpdateInterval = 0.5f;
		private float f_LastInterval ;
		
		private bool FPSSwitch = true ;
		
		private Vector2 labelPosition = new Vector2(0,0.92f);
		
		private float baseW = 1280;
		private float baseH = 800;
		private Vector3 scale ;
		
		public virtual void Awake (){
		  scale = new Vector3 (
				Screen.width / baseW,
				Screen.height / baseH,
				1 );
		}
		
		
		
		public virtual void Start (){
			Application.targetFrameRate = 60;
		}
		
		public virtual void Update (){
			if(FPSSwitch == true){
			  i_Frames++;
			  // Once more than 0.5 s of unscaled time has passed, the rate is frames divided by
			  // the elapsed time. For example, 30 frames over 0.5 s gives 60. The frame count and
			  // the window then restart.
			  if (Time.realtimeSinceStartup > f_LastInterval + f_UpdateInterval) {
				FPS = i_Frames / (Time.realtimeSinceStartup - f_LastInterval);
				i_Frames = 0;
				f_LastInterval = Time.realtimeSinceStartup;
			  }
			  FPS = Mathf.Round(FPS);
			}
		}
		
		public virtual void ONOFF_FPS (){
			if(FPSSwitch == true){ FPSSwitch = false;}else{FPSSwitch = true;}
		}
		
		
		public virtual void OnGUI (){
		 if(FPSSwitch == true){
		 
		  // Scaling the GUI matrix lets the rect below use reference units, so labelPosition (0,
		  // 0.92) becomes (0, 736) of 800.
		  GUI.matrix = Matrix4x4.Scale (scale);
		  GUI.skin.label.alignment = TextAnchor.MiddleLeft;
		   GUI.skin.GetStyle("Label").fontSize = 35;
           MakeStroke(new Rect(baseW * labelPosition.x	, baseH * labelPosition.y	, 400, 60), "FPS:"+FPS, Color.white, Color.black, 2);
		  
		 } 
		}
		
		/// <summary>
		/// Fakes an outline by drawing the text in outlineColor four times, shifted by outlineWidth
		/// up, down, left and right. It then draws the text once more in txtColor; the shifts
		/// cancel, so this last copy sits at the original spot.
		/// </summary>
		public virtual void MakeStroke (Rect position,string txt,Color txtColor, Color outlineColor , float outlineWidth){
        position.y -= outlineWidth;
        GUI.color = outlineColor;
        GUI.Label(position, txt);
        position.y += outlineWidth * 2;
        GUI.Label(position, txt);
        position.y -= outlineWidth;
        position.x -= outlineWidth;
        GUI.Label(position, txt);
        position.x += outlineWidth * 2;
        GUI.Label(position, txt);
        position.x -= outlineWidth;
        GUI.color = txtColor;
        GUI.Label(position, txt);
        }
		
		public virtual void Main (){
		}
}
