using UnityEngine;
using UnityEngine.UI;
using VelriNex;

public class DamageDispNum : MonoBehaviour {
	Text uitext;

	float lifetimer;
	float vy;
	float ay;

	static int dispcnt = 0;
	bool counted;

	void Start () {
		// At most 30 numbers are shown at once. Extra ones undo their count and are destroyed at
		// once.
		dispcnt++;
		if(dispcnt > 30){
			dispcnt--;
			enabled = false;
			Destroy(this.gameObject);
			return;
		}
		counted = true;
		vy = 500;
		ay = 0.9F;

		lifetimer = 2F;
		uitext = GetComponent<Text>();
	}

	void Update () {
		lifetimer -= Time.deltaTime;
		if(lifetimer < 0){
			Destroy(this.gameObject);
		}else{
			Vector3 v = transform.position;
			// Velocity decays by 0.9 each frame, so the rise slows per frame rather than per
			// second.
			vy *= ay;
			transform.position = new Vector3(v.x,v.y + (Time.deltaTime * vy) ,v.z);
			// Alpha fades linearly from 1 to 0 over the two-second lifetime.
			uitext.color = new Color(uitext.color.r,uitext.color.g,uitext.color.b,lifetimer/2F);
		}

	}

	// Counted ones decrement however they are destroyed, at the end of their life or with the scene.
	void OnDestroy () {
		if(counted){
			dispcnt--;
		}
	}
}
