/*
 * Destroys its own GameObject when AnimEnd is invoked, ending the effect.
 */
using UnityEngine;

public class EffectImpact : MonoBehaviour {
	void AnimEnd () {
		Destroy(this.gameObject);
	}
}
