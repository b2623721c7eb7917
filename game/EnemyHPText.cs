/*
 * Shows the enemy's current and maximum HP as formatted text, refreshed every 0.2 seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using VelriNex;

public class EnemyHPText : MonoBehaviour {
	Text uitext;

	void Start () {
		uitext = GetComponent<Text>();
		uitext.text = string.Empty;
		StartCoroutine(IUpdate());
	}

	IEnumerator IUpdate () {
		while(true) {
			// The update comes before the wait, so text appears immediately.
			uitext.text = string.Empty + NumberUtility.FormatUnit(App.enemyHP,2) + "/" + NumberUtility.FormatUnit(App.EnemyMAXHP,2);
			yield return new WaitForSeconds(0.2f);
		}
	}

}
