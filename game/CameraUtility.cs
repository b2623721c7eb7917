/*
 * SceneTrans stores the scene name at once, then a coroutine clears App.isLoadingAnim half a
 * second later.
 */
using System.Collections;
using UnityEngine;
using VelriNex;

public class CameraUtility : MonoBehaviour {
	public static CameraUtility instance;

	void Awake () {
		instance = this;
	}

	public void SceneTrans (string name) {
		App.sceneName = name;
		StartCoroutine(Trans());
	}

	IEnumerator Trans () {
		yield return new WaitForSeconds(0.5f);
		App.isLoadingAnim = false;
	}
}
