/*
 * Builds a screen-corner effect on this camera once its orthographic size is 8.2 or below, then
 * lets callers set its strength through GetHPLight. Update calls GetHPLightPlay one time. That
 * method instantiates a prefab from Resources under this object, collects named children into
 * effectObjects, pins four of them to the screen corners and applies d01_Color as the tint.
 * GetHPLight does nothing until that setup has run.
 */
using System;
using UnityEngine;

[Serializable]
public class HealthLight : MonoBehaviour {
	public GameObject[] effectObjects;
	public Color d01_Color;
	private float d01_Hight=0.061f;
	public float fadeSpeed=0.3f;
	private bool d01_on=true;
	private int RNU;
		
	
	public virtual void GetHPLightPlay() {
		effectObjects = new GameObject[6];
		effectObjects[5] = (GameObject)Resources.Load("T0707", typeof(GameObject));
		effectObjects[5] = (GameObject)Instantiate(effectObjects[5],effectObjects[5].transform.position,effectObjects[5].transform.rotation);
		effectObjects[5].transform.parent = transform;
		foreach (Transform child in effectObjects[5].transform){
			if (child.name == "Bon_2"){
				effectObjects[1] = child.gameObject;
			}
			if(child.name == "Bon_4"){
				effectObjects[2] = child.gameObject;
			}
			if (child.name == "Bon_1"){
				effectObjects[3] = child.gameObject;
			}
			if(child.name == "Bon_3"){
				effectObjects[4] = child.gameObject;
			}
			if (child.name == "T0904"){
				effectObjects[0] = child.gameObject;
			}				
		}
		
		// Screen space starts at the bottom left, so slot 1 goes top-right, 2 bottom-right, 3
		// top-left and 4 bottom-left. Each sits d01_Hight past the near clip plane, just in front
		// of the camera.
		effectObjects[1].transform.position = GetComponent<Camera>().ScreenToWorldPoint(new Vector3(GetComponent<Camera>().pixelWidth,
				 GetComponent<Camera>().pixelHeight, GetComponent<Camera>().nearClipPlane + d01_Hight));
		effectObjects[2].transform.position = GetComponent<Camera>().ScreenToWorldPoint(new Vector3(GetComponent<Camera>().pixelWidth,0, GetComponent<Camera>().nearClipPlane + d01_Hight));
		effectObjects[3].transform.position = GetComponent<Camera>().ScreenToWorldPoint(new Vector3(0, GetComponent<Camera>().pixelHeight, GetComponent<Camera>().nearClipPlane + d01_Hight));
		effectObjects[4].transform.position = GetComponent<Camera>().ScreenToWorldPoint(new Vector3(0, 0, GetComponent<Camera>().nearClipPlane + d01_Hight));
		Debug.Log("colo:"+effectObjects[0].GetComponent<Renderer>().material.GetColor("_TintColor"));
		effectObjects[0].GetComponent<Renderer>().material.SetColor("_TintColor",d01_Color);
		// Clearing this flag stops Update from repeating the setup and enables GetHPLight.
		d01_on=false;
	}
	

	
	/// <summary>
	/// The tint alpha is the inverse of GHP. For example, GHP 0.25 gives alpha 0.75, and GHP 1
	/// makes the tint fully transparent.
	/// </summary>
	public virtual void GetHPLight(float GHP) {
		if(d01_on==false){
			Color C;
			C=effectObjects[0].GetComponent<Renderer>().material.GetColor("_TintColor");
			C.a=1-GHP;
			effectObjects[0].GetComponent<Renderer>().material.SetColor("_TintColor",C);
		}
	}

	public virtual void Update (){
		if (d01_on == true)
		if(GetComponent<Camera>().orthographicSize <= 8.2){
		  GetHPLightPlay();
		}
	}
	public virtual void Main (){
	}
}
