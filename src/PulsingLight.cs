/*
 * Instantiates a prefab from Resources as a child of this camera, spreads four of its named
 * children over the screen corners, and makes the child in slot 0 pulse its material alpha. Start
 * does the setup and then sets d01_ok, which Update waits for. Update moves the alpha between
 * d01_Color.a − 0.1 and d01_Color.a at fadeSpeed per second.
 */
using System;
using UnityEngine;

[Serializable]
public class PulsingLight : MonoBehaviour {
	public bool InstantUpdates ;
	private GameObject[] d01_Bon;
	public Color d01_Color;
	private float d01_Hight=0.061f;
	public float fadeSpeed=0.3f;
	private bool d01_on;
	private int RNU;
	private bool d01_ok;
		
	
	public virtual void Start (){
		d01_Bon = new GameObject[6];
		d01_Bon[5] = (GameObject)Resources.Load("T0904", typeof(GameObject));
		d01_Bon[5] = (GameObject)Instantiate(d01_Bon[5],d01_Bon[5].transform.position,d01_Bon[5].transform.rotation);
		d01_Bon[5].transform.parent = transform;
		foreach (Transform child in d01_Bon[5].transform){
			if (child.name == "Bon_2"){
				d01_Bon[1] = child.gameObject;
			}
			if(child.name == "Bon_4"){
				d01_Bon[2] = child.gameObject;
			}
			if (child.name == "Bon_1"){
				d01_Bon[3] = child.gameObject;
			}
			if(child.name == "Bon_3"){
				d01_Bon[4] = child.gameObject;
			}
			if (child.name == "T0904"){
				d01_Bon[0] = child.gameObject;
			}				
		}
		
		// Screen origin is the bottom left, so slot 1 goes top-right, 2 bottom-right, 3 top-left
		// and 4 bottom-left, all d01_Hight past the near clip plane.
		d01_Bon[1].transform.position = GetComponent<Camera>().ScreenToWorldPoint(new Vector3(GetComponent<Camera>().pixelWidth,
				 GetComponent<Camera>().pixelHeight, GetComponent<Camera>().nearClipPlane + d01_Hight));
			d01_Bon[2].transform.position = GetComponent<Camera>().ScreenToWorldPoint(new Vector3(GetComponent<Camera>().pixelWidth,0, GetComponent<Camera>().nearClipPlane + d01_Hight));
			d01_Bon[3].transform.position = GetComponent<Camera>().ScreenToWorldPoint(new Vector3(0, GetComponent<Camera>().pixelHeight, GetComponent<Camera>().nearClipPlane + d01_Hight));
			d01_Bon[4].transform.position = GetComponent<Camera>().ScreenToWorldPoint(new Vector3(0, 0, GetComponent<Camera>().nearClipPlane + d01_Hight));
			d01_Bon[0].GetComponent<Renderer>().material.color = d01_Color; //shader的fc色
			d01_ok = true;
	}
	

	
	public virtual void Update (){
		if (d01_ok == true){
			// A fadeSpeed of zero stops the pulse. Both branches can run in the same frame. On the
			// first frame the alpha starts at d01_Color.a, so the rising step reaches the top at
			// once and the falling step follows. With alpha 0.5 and fadeSpeed 0.3, one 0.1 swing
			// takes about 0.33 s.
			if(fadeSpeed != 0){//動畫開關
				if (d01_on == false){
					Color w = d01_Bon[0].GetComponent<Renderer>().material.color;
					w.a += Time.deltaTime * fadeSpeed;
					d01_Bon[0].GetComponent<Renderer>().material.color = w;
					if (d01_Bon[0].GetComponent<Renderer>().material.color.a >= d01_Color.a) d01_on = true;
				}
				if (d01_on == true){
					Color w = d01_Bon[0].GetComponent<Renderer>().material.color;
					w.a -= Time.deltaTime * fadeSpeed;
					d01_Bon[0].GetComponent<Renderer>().material.color = w;
					if (d01_Bon[0].GetComponent<Renderer>().material.color.a <= d01_Color.a - 0.1f) d01_on = false;
						
				}
			}
		}

		// With InstantUpdates set, d01_Color is written after the pulse step every frame, which
		// overrides the pulse and shows inspector colour changes at once.
		if(InstantUpdates == true && d01_Bon[0] != null){
           d01_Bon[0].GetComponent<Renderer>().material.color = d01_Color;
		}
	}
	
	public virtual void Main (){
	}
	
}
