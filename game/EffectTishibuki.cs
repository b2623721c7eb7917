using UnityEngine;
using VelriNex;

public class EffectTishibuki : MonoBehaviour {

	static int tishibukiCnt = 0;
	bool counted;

	void Start(){
		// Caps the live effects near eleven. Rejected ones return before counting, so they never
		// decrement.
		if(tishibukiCnt > 10){
			Destroy(this.gameObject);
			return;
		}
		tishibukiCnt++;
		counted = true;
	}

	void AnimEnd () {
		Destroy(this.gameObject);
	}

	// Counted ones decrement however they are destroyed, at AnimEnd or with the scene.
	void OnDestroy () {
		if(counted){
			tishibukiCnt--;
		}
	}
}
