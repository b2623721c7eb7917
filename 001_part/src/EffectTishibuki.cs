using UnityEngine;
using VelriNex;

public class EffectTishibuki : MonoBehaviour {

	static int tishibukiCnt = 0;

	void Start(){
		// Caps the live effects near eleven. Rejected ones return before counting, so they never
		// decrement.
		if(tishibukiCnt > 10){
			Destroy(this.gameObject);
			return;
		}
		tishibukiCnt++;
	}

	void AnimEnd () {
		tishibukiCnt--;
		Destroy(this.gameObject);
	}
}
