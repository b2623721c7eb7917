/*
 * Destroys its own GameObject when AnimEnd is invoked, ending the effect.
 */
using UnityEngine;

public class EffectBeam1Way : MonoBehaviour {
	void AnimEnd () {
		Destroy(this.gameObject);
	}
}
