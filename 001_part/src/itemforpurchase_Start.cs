// SKELETON
using UnityEngine;

public partial class itemforpurchase : MonoBehaviour {
	void Start () {
	}
}
