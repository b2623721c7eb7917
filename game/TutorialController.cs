using UnityEngine;
using VelriNex;

public class TutorialController : MonoBehaviour {
	public static TutorialController instance;
	// The slot of App.isTutorial that says the tutorial is done.
	public static int tutorialMAX = 10;

	void Awake () {
		instance = this;
	}

	public void PopupChange (int num, string key) {
		Util.CreatePopup("Prefab/Tutorial/" + key + "_" + num, "TutorialPopup");
	}

	public void SPAttackEnd () {
		App.isTutorial[tutorialMAX] = true;
	}
}
