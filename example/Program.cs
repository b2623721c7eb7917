// The start example. It does Unity's part only: it builds the scene in code, plays frames at
// 60 per second and prints the game once a game second.
using System;
using UnityEngine;
using UnityEngine.UI;
using VelriNex;

class Program {
	static void Main () {
		new GameObject("UserDataManager").AddComponent<UserDataManager>();
		new GameObject("CameraUtility").AddComponent<CameraUtility>();
		new GameObject("TutorialController").AddComponent<TutorialController>();
		new GameObject("TitleRoot").AddComponent<TitleRoot>();
		Scene.SetField(new GameObject("GameRoot").AddComponent<GameRoot>(), "isGameRoot", true);
		GameObject hp = new GameObject("EnemyHPText");
		Text hpText = hp.AddComponent<Text>();
		hp.AddComponent<EnemyHPText>();
		GameObject gage = new GameObject("StageGage");
		Image gageImage = gage.AddComponent<Image>();
		gage.AddComponent<StageGage>();

		Action<int> print = second => Console.WriteLine(
			"{0,2}s loading {1} tutorial done {2} floor {3} stage {4} enemy {5} team {6:F0} gauge {7:F2} chips {8} scene {9} popup {10}",
			second, App.isLoadingAnim, App.isTutorial[TutorialController.tutorialMAX], App.floor, App.stage, hpText.text,
			App.friendHP, gageImage.fillAmount, User.chip, App.sceneName, App.nowPopupObj != null ? App.nowPopupObj.name : "-");
		Scene.Play(1, 1f / 60);
		print(0);
		for (int second = 1; second <= 60; second++) {
			if (second == 2) {
				// The player finishes the tutorial with the special attack.
				App.isEffectAnim = true;
			}
			for (int frame = 0; frame < 60; frame++) {
				if (second > 4 && second <= 30) {
					// The player taps the enemy.
					App.AddDamage(-App.touchPower, true);
				}
				Scene.Play(1, 1f / 60);
			}
			print(second);
			if (App.nowPopupObj != null && App.nowPopupObj.name == "TutorialPopup") {
				// The player closes the tutorial page.
				UnityEngine.Object.Destroy(App.nowPopupObj);
			}
		}
	}
}
