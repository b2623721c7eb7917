/*
 * Places this object 200 world units above the Footer object once, at start.
 */
using UnityEngine;

public class CharaShopCanvasPosY : MonoBehaviour {

	Transform footer;

	void Start () {
		footer = GameObject.Find("Footer").transform;
		Vector3 v = transform.position;
		transform.position = new Vector3(v.x,footer.position.y + 200,v.z);
	}

}
