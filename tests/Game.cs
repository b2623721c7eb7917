using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using VelriNex;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Builds the scene as the start example does, on a new run of the game.
static class Game {
	static Dictionary<FieldInfo, object> launch = typeof(App).GetFields(BindingFlags.Public | BindingFlags.Static)
		.Where(f => !f.IsLiteral).ToDictionary(f => f, f => f.GetValue(null));
	public static StringWriter log;
	public static GameRoot root;

	// The managers and TitleRoot, with App as at launch and the console captured.
	public static void New () {
		Scene.Reset();
		foreach (KeyValuePair<FieldInfo, object> field in launch) field.Key.SetValue(null, field.Value);
		User.chip = 0;
		log = new StringWriter();
		Console.SetOut(log);
		new GameObject("UserDataManager").AddComponent<UserDataManager>();
		new GameObject("CameraUtility").AddComponent<CameraUtility>();
		new GameObject("TutorialController").AddComponent<TutorialController>();
		new GameObject("TitleRoot").AddComponent<TitleRoot>();
	}

	// GameRoot started and past the loading animation.
	public static void Run (bool tutorialDone = true) {
		root = new GameObject("GameRoot").AddComponent<GameRoot>();
		Scene.SetField(root, "isGameRoot", true);
		Play(0.6f);
		App.isTutorial[TutorialController.tutorialMAX] = tutorialDone;
	}

	public static void Start (bool tutorialDone = true) {
		New();
		Run(tutorialDone);
	}

	public static void Play (float seconds) {
		Scene.Play((int)Math.Round(seconds * 60), 1f / 60);
	}

	// Sets the progress as a save would hold it.
	public static void At (int stage) {
		App.stage = stage;
		App.floor = stage;
		UserDataManager.instance.AppToUser();
		App.LoadFloorData();
	}

	// Brings the enemy down and plays the clear through.
	public static void Clear () {
		App.AddDamage(-App.enemyHP, true);
		Play(1.2f);
	}

	public static int Count (string text) {
		return log.ToString().Split(text).Length - 1;
	}

	// Closes the tutorial pages one by one, checking that each waits to be closed.
	public static int ClosePages () {
		int pages = 0;
		while (App.nowPopupObj != null && App.nowPopupObj.name == "TutorialPopup") {
			GameObject page = App.nowPopupObj;
			Play(0.5f);
			Assert.Same(page, App.nowPopupObj);
			UnityEngine.Object.Destroy(page);
			Play(0.1f);
			pages++;
		}
		return pages;
	}
}
