using System;
using System.Collections.Generic;
using UnityEngine;

namespace VelriNex
{
	/// <summary>
	/// The game's state, shared by the scripts, and the rules that change it.
	/// </summary>
	public static class App
	{
		public const string appName = "VelriNex";
		public const int ENEMY_POSITION_ID = 0;

		// Sprite families of the charas; ids past the end reuse them in turn.
		public static string[] charaName = { "hero", "mage", "ninja" };

		public static string[][] chara, item, stagedata;
		// [chara, walk/destroy/attack]: one letter per animation frame.
		public static string[,] charaStatus;
		public static Dictionary<string, string> lang;

		public static long floor, stopFloor;
		public static int stage, stageID = 1, loopcnt, winCnt, tapCnt, naviID, touchID, spAttackID, backgroundID, charaClassNum;
		public static int selectPopupCharaID, selectStoryID;
		public static string selectPopupCharaMode = string.Empty, sceneName = string.Empty;
		public static double enemyHP, EnemyMAXHP, enemyGold, friendHP, FriendMAXHP;
		public static double touchPower, prodSpeed, prodBoostSpeed, highDamage;
		public static float spAttackTimer, spAttackMax, boostTimer;
		public static int[] charaNum, itemNum, cntLookedStory, battleDestroyMap = new int[ENEMY_POSITION_ID + 1];
		public static double[] charaSpeed;
		public static bool[] isTutorial, isAnnotation, bossCollectFlags;
		public static bool isInit, isFinish, gameDebug, isTouchAble, isNegativeFeedBack, isUpdatedCharaSpeed;
		public static bool isLoadingAnim, isClearAnim, isCoinGetAnim, isGameOverAnim, isNextStageAnim, isRetryStageAnim;
		public static bool isStoryModeAnim, isStageStartAnim, isEffectAnim, isTutorialPopupAnim;
		public static GameObject nowPopupObj, nowWindowObj;

		// Returns whether the enemy is down; only the hit that brings it down counts as a win.
		public static bool AddDamage (double value, bool isTap) {
			bool wasDown = enemyHP <= 0;
			enemyHP = Math.Max(0, enemyHP + value);
			if (isTap) tapCnt++;
			if (!wasDown && enemyHP <= 0) winCnt++;
			return enemyHP <= 0;
		}

		// Returns whether the team is down.
		public static bool AddHurt (double value) {
			friendHP = Math.Clamp(friendHP + value, 0, FriendMAXHP);
			return friendHP <= 0;
		}

		public static void AddProd (double gold) {
			User.chip += gold;
		}

		public static void LoadFloorData () {
			string[] row = stagedata[stage - 1];
			enemyHP = double.Parse(row[3]);
			EnemyMAXHP = enemyHP;
			enemyGold = double.Parse(row[4]);
			battleDestroyMap[ENEMY_POSITION_ID] = 0;
		}

		public static string GetLang (string key) {
			string value;
			return lang.TryGetValue(key, out value) ? value : string.Empty;
		}

		// A backslash becomes a line break, as in the settings.
		public static string Rep (string text) {
			return text.Replace("\\", Environment.NewLine);
		}

		// How many of the chara's evolution thresholds its count has reached.
		public static int GetIntCharaEvo (int id) {
			int evo = 0;
			foreach (string threshold in chara[id][(int)CHARA_CSV.EVO].Split('|')) {
				if (charaNum[id] >= int.Parse(threshold)) evo++;
			}
			return evo;
		}

		public static string JudgeCharaEvo (int id) {
			int evo = GetIntCharaEvo(id);
			return evo == 0 ? string.Empty : "v" + evo + "_";
		}
	}
}
