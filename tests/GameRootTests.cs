/*
 * Runs the game through the Game helper on a fresh scene and checks the state that App, User,
 * PlayerPrefs and the captured console hold afterwards. Each test starts from New or Start, so App
 * is back at its launch values. Time passes only through Game.Play, at 60 frames a second. Popups
 * and logged lines are what the tests observe.
 */
using System;
using UnityEngine;
using VelriNex;
using Xunit;

public class GameRootTests {
	[Fact]
	public void StartSetsUpANewGameFromTheTablesAndEndsLoading () {
		Game.New();
		Game.Run(false);
		Assert.True(App.isInit);
		Assert.False(App.isLoadingAnim);
		Assert.Equal("LoadingScene", App.sceneName);
		// Run(false) leaves the last tutorial flag unset, so this is the state of a game whose
		// tutorial is not yet done.
		Assert.Equal(new[] { 1, 0, -1, 0 }, App.charaNum);
		Assert.Equal(1, App.touchPower);
		Assert.Equal(1, App.floor);
	}

	[Fact]
	public void BattleHurtsBothSidesAndCoolsDownUntilOffline () {
		Game.Start();
		App.charaSpeed[1] = 30;
		App.isUpdatedCharaSpeed = false;
		// One second is 60 frames; the three values are read after the speed change is taken up.
		Game.Play(1);
		Assert.Equal(70, App.enemyHP, 3);
		Assert.Equal(96, App.friendHP, 3);
		Assert.Equal(599, App.spAttackTimer, 3);
		// With the network marked unreachable, another second leaves both HP values where they
		// were.
		Application.internetReachability = NetworkReachability.NotReachable;
		Game.Play(1);
		Assert.Equal(70, App.enemyHP, 3);
		Assert.Equal(96, App.friendHP, 3);
	}

	[Fact]
	public void BoostEndBringsBackTheUnboostedSpeed () {
		Game.Start();
		App.charaSpeed[1] = 30;
		App.boostTimer = 0.5f;
		App.prodBoostSpeed = 2;
		UserDataManager.instance.AppToUser();
		App.isUpdatedCharaSpeed = false;
		Game.Play(0.1f);
		// Speed 30 doubled by the boost factor 2 gives 60, while the 0.5 s boost is still running.
		Assert.Equal(60, App.prodSpeed);
		Game.Play(0.5f);
		Assert.Equal(30, App.prodSpeed);
	}

	[Fact]
	public void ClearPaysGoldOnceUnlocksTheStoryAndAdvances () {
		Game.Start();
		Game.At(3);
		App.AddDamage(-App.enemyHP, true);
		Game.Play(0.5f);
		// The chip total is read once mid-clear and again once the clear is over; the unchanged 30
		// shows the reward was paid only once.
		Assert.Equal(30, User.chip);
		Game.Play(0.7f);
		Assert.Equal(30, User.chip);
		Assert.Equal(4, App.floor);
		Assert.Equal(4, App.stage);
		Assert.Equal(800, App.enemyHP);
		Assert.Equal(0, App.cntLookedStory[1]);
		Assert.True(PlayerPrefs.HasKey("floor"));
	}

	[Fact]
	public void FinalBossAtTheTableEndLoopsAndOpensNextStagePopup () {
		Game.Start();
		Game.At(6);
		Game.Clear();
		Assert.Equal(0, App.stage);
		Assert.Equal(1, App.loopcnt);
		Assert.Equal("HomeScene", App.sceneName);
		Assert.Equal("NextStagePopup", App.nowPopupObj.name);
		Assert.Equal(1, Game.Count("ConfirmLimitAction"));
	}

	[Fact]
	public void ClearShowsFloorAndDestroyInterstitialsOnTheirCounts () {
		Game.New();
		PlayerPrefs.SetInt("floor_cnt_0", 1);
		Game.Run();
		App.winCnt = 2;
		Game.Clear();
		Assert.Equal(1, Game.Count("ShowInterstitial floor_inter"));
		Assert.Equal(1, Game.Count("ShowInterstitial destroy_inter"));
		Assert.Equal(0, PlayerPrefs.GetInt("floor_cnt_0"));
	}

	[Fact]
	public void MissingIntervalSettingsKeepTen () {
		Game.Start();
		// With both interval settings removed, the tenth win (winCnt 9 plus this clear) still
		// shows the destroy interstitial.
		Server.bind.Remove("destroy_interval_interstitial_cnt");
		Server.bind.Remove("floor_interval_interstitial_cnt");
		App.winCnt = 9;
		Game.Clear();
		Assert.Equal(1, Game.Count("destroy_inter"));
		// Marking these tutorials as seen keeps their pages from blocking the game over that
		// follows.
		PlayerPrefs.SetInt("looked_tutorial_boss_popup_complete", 1);
		PlayerPrefs.SetInt("looked_tutorial_gameover_popup_complete", 1);
		App.floor = 10;
		App.friendHP = 0.01;
		Game.Play(2.2f);
		Assert.Equal(1, Game.Count("floor_inter"));
	}

	[Fact]
	public void CpaTrackingAndTheReviewPromptAreAskedOnce () {
		Game.Start();
		// Both stage settings are set to 1, so the first clear reaches them.
		Server.bind["careward_stage"] = "1";
		Server.bind["tapjoy_stage_cpe"] = "1";
		Game.Clear();
		Assert.Equal(1, Game.Count("FirstTimeExperience"));
		Assert.Equal(1, Game.Count("NotifyPid stage3_clear"));
		// A second clear adds the dialog and the review prompt, and the first-clear lines still
		// count one each.
		Game.Clear();
		Assert.Equal(1, Game.Count("[DialogManager]"));
		Assert.Equal(1, Game.Count("store review asked"));
	}

	[Fact]
	public void GameOverShowsItsTutorialThenGameOverPopupInHomeScene () {
		Game.Start();
		App.friendHP = 0.01;
		Game.Play(0.1f);
		Assert.Equal("HomeScene", App.sceneName);
		// The game-over popup waits until all five tutorial pages are closed and a further 2.1 s
		// has passed.
		Assert.Equal(5, Game.ClosePages());
		Assert.True(PlayerPrefs.HasKey("looked_tutorial_gameover_popup_complete"));
		Assert.Null(GameObject.Find("GameOverPopup"));
		Game.Play(2.1f);
		Assert.Equal("GameOverPopup", App.nowPopupObj.name);
		Assert.Equal(1, Game.Count("ConfirmLimitAction"));
	}

	[Theory]
	[InlineData(1, "backfloor", 4)]
	[InlineData(2, "shop", 5)]
	[InlineData(3, "story", 1)]
	[InlineData(4, "share", 1)]
	public void NaviTutorialShowsItsPagesOneByOne (int naviID, string key, int pages) {
		Game.Start();
		App.naviID = naviID;
		Game.Play(0.1f);
		Assert.Equal(pages, Game.ClosePages());
		Assert.True(PlayerPrefs.HasKey("looked_tutorial_" + key + "_popup_complete"));
		// Once the tutorial has been shown, naviID is reset to 0.
		Assert.Equal(0, App.naviID);
	}

	[Fact]
	public void FloorDropAndBossFloorStartTheirTutorials () {
		Game.Start();
		App.floor = 3;
		Game.Play(0.1f);
		// Dropping from floor 3 to floor 2 opens the four-page tutorial, and reaching floor 10
		// opens the two-page boss tutorial.
		App.floor = 2;
		Game.Play(0.1f);
		Assert.Equal(4, Game.ClosePages());
		App.floor = 10;
		Game.Play(0.1f);
		Assert.Equal(2, Game.ClosePages());
		Assert.True(PlayerPrefs.HasKey("looked_tutorial_boss_popup_complete"));
	}

	[Fact]
	public void EffectEndFinishesTheTutorialStageStartAndClearTimer () {
		Game.Start(false);
		App.isEffectAnim = true;
		Game.Play(2.1f);
		Assert.True(App.isTutorial[TutorialController.tutorialMAX]);
		App.isStageStartAnim = true;
		Game.Play(0.3f);
		Assert.False(App.isStageStartAnim);
		Assert.Equal(2, App.stopFloor);
		App.AddDamage(-App.enemyHP, true);
		Game.Play(0.1f);
		// The floor moves from 1 to 2 within 0.1 s and one frame, far sooner than the 1.2 s that
		// Game.Clear plays.
		Game.root.ResetClearTimer();
		Game.Play(1f / 60);
		Assert.Equal(2, App.floor);
	}
}
