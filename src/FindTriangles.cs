/*
 * At startup, logs the name of each scene mesh collider that is a trigger but not convex.
 */
using UnityEngine;

public class FindTriangles : MonoBehaviour {
		
		MeshCollider[] glist;
		
		private void Start(){
			glist = FindObjectsOfType(typeof(MeshCollider)) as MeshCollider[];
			int len = glist.Length;
			for(int i=0; i<len; i++){
				if(glist[i].isTrigger==true && glist[i].convex==false){
					Debug.Log("發現不合法的三角面"+glist[i].name);
				}
			}
		}
		
		
		private void Update(){
			
		}
		
}
