// Stand-in for the store review plugin, an outside service: it logs what it is asked.
using System.Collections;
using UnityEngine;

public class ReviewManager {
	public static ReviewManager instance = new ReviewManager();

	public IEnumerator LateReview () {
		yield return new WaitForSeconds(0.5f);
		Debug.Log("[ReviewManager] LateReview: store review asked");
	}

	public void CheckPoint_Stage (int stage) {
		Debug.Log("[ReviewManager] CheckPoint_Stage " + stage);
	}
}
