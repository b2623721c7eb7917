/*
 * Runs the battle loop each frame. Start reads the interstitial floor ranges and counts from
 * server bindings and restores saved counts from PlayerPrefs. It then switches to the loading
 * scene and starts Init, which resets the shared static App state. Once App.isInit is set and the
 * loading animation is off, Update lets tutorial popups take priority. It then refreshes
 * production speed, boost and special-attack cooldown, and runs at most one of the clear,
 * game-over or stage-start animations, or else drains enemy and friend HP. Most values live in App
 * and are mirrored to User data through GetData/SetData pairs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using VelriNex;

public class GameRoot : MonoBehaviour {

	/// <summary>
	/// Update returns before any game logic unless this is ticked in the Inspector, so only an
	/// instance with it set drives the battle.
	/// </summary>
	[SerializeField]
	bool isGameRoot = false;

	/// <summary>
	/// Seconds spent in ClearAnimation. The clear sequence runs once this passes 1, so the 99999
	/// set by ResetClearTimer makes the next ClearAnimation call run it at once.
	/// </summary>
	float timerClear = 0.0f;
	float timerGameOver = 0.0f;
	float timerEffect = 0.0f;
	float timerAutoSave = 0.0f;

	/// <summary>
	/// Pairs of floor bounds, one pair per '|' group of the binding. Entries i*2 and i*2+1 belong
	/// to floorCnt[i] and floorCntMAX[i]; for example "1-10|11-50" gives {1,10,11,50}.
	/// </summary>
	int[] floorRange;
	/// <summary>
	/// Clears needed in each range before a floor interstitial is shown. floorCnt holds the clears
	/// so far and is saved under "floor_cnt_" plus the index.
	/// </summary>
	int[] floorCntMAX;
	int[] floorCnt;

	public void ResetClearTimer(){
		this.timerClear = 99999f;
	}

	/// <summary>
	/// Sizes the per-character and per-item arrays from the CSV tables, reads each row's NUM
	/// column, and resets stage, HP and timer fields to their starting values. AppToUser then
	/// copies these into user data.
	/// </summary>
	void InitAppData(){
		App.charaNum = new int[App.chara.Length];
		App.charaSpeed = new double[App.chara.Length];
		for(int i = 0; i < App.chara.Length; i++){
			int tmp = 0;
			// A row with fewer columns than CHARA_CSV has names is skipped, leaving 0 in charaNum
			// and charaSpeed for that index.
			if (App.chara[i].Length < Enum.GetNames (typeof(CHARA_CSV)).Length) {
				continue;
			}
			// A failed parse leaves tmp at 0.
			int.TryParse (App.chara[i][(int)CHARA_CSV.NUM], out tmp);
			App.charaNum [i] = tmp;
			App.charaSpeed[i] = 0.0;
		}
		// Tap power comes from the first character's count, so charaNum[0] must be filled before
		// this line.
		App.touchPower = Calc.GetTapDamage (App.charaNum[0]);

		App.itemNum = new int[App.item.Length];
		for(int i = 0; i < App.item.Length; i++){
			int tmp = 0;
			if (App.item[i].Length < Enum.GetNames (typeof(ITEM_CSV)).Length) {
				continue;
			}
			int.TryParse (App.item[i][(int)ITEM_CSV.NUM], out tmp);
			App.itemNum [i] = tmp;
		}

		App.cntLookedStory = new int[10];
		App.isTutorial = new bool[20];
		App.isAnnotation = new bool[1];

		//ストーリーは-1を未読にする
		for(int i = 0; i < App.cntLookedStory.Length; i++){
			App.cntLookedStory [i] = -1;
		}
		App.floor = 1;
		App.stage = 1;
		App.touchID = 0;
		App.spAttackID = 1;
		App.backgroundID = 1;
		App.FriendMAXHP = 100;
		App.friendHP = App.FriendMAXHP;
		App.enemyHP = 100;
		App.EnemyMAXHP = 100;
		App.spAttackTimer = 600;
		App.spAttackMax = 600;
		App.isNegativeFeedBack = false;
		App.tapCnt = 0;
		App.prodBoostSpeed = 1.0f;
		App.charaClassNum = 1;

		App.bossCollectFlags = new bool[App.charaName.Length];

		// Called after every field above is set, so user data receives these defaults rather than
		// stale values.
		UserDataManager.instance.AppToUser ();

		Debug.Log ("stage:" + App.stage);
	}

	#region Init

	/// <summary>
	/// Runs InitAppData and then sets App.isInit, which Update waits for; it finishes without
	/// yielding a frame.
	/// </summary>
	IEnumerator Init(){
		InitAppData ();

		App.isInit = true;

		yield break;
	}
	#endregion




	/// <summary>
	/// Hides every direct child at startup.
	/// </summary>
	void Awake () {
		foreach (Transform child in this.transform) {
			child.gameObject.SetActive (false);
		}
	}

	private void Start () {
		//Floor range
		string floor_interstitial_range = Server.GetBind("floor_interstitial_range");
		// Each '|' group is expected as "start-end".
		string[] ranges = floor_interstitial_range.Split('|');
		this.floorRange = new int[ranges.Length * 2];
		for (int i = 0; i < ranges.Length; i++) {
			// An empty group leaves both bounds at 0, which matches no floor from 1 upward.
			if (ranges[i] == string.Empty) continue;
			string[] range = ranges[i].Split('-');
			// A group without '-' or with a non-number throws here, which stops Start before the
			// scene change and Init.
			this.floorRange[i*2+0] = int.Parse(range[0]);
			this.floorRange[i*2+1] = int.Parse(range[1]);
		}
		//Floor count
		string floor_interstitial_cnt = Server.GetBind("floor_interstitial_cnt");
		string[] counts  = floor_interstitial_cnt.Split('|');
		this.floorCnt    = new int[counts.Length];
		this.floorCntMAX = new int[counts.Length];
		for (int i = 0; i < counts.Length; i++) {
			if (counts[i] == string.Empty) continue;
			this.floorCntMAX[i] = int.Parse(counts[i]);
			// The saved count survives restarts; a missing key starts the range at 0.
			if (PlayerPrefs.HasKey("floor_cnt_" + i)) this.floorCnt[i] = PlayerPrefs.GetInt("floor_cnt_" + i);
			else this.floorCnt[i] = 0;
		}


        // Update skips all game logic while this flag is true.
        App.isLoadingAnim = true;

		CameraUtility.instance.SceneTrans ("LoadingScene");

        StartCoroutine (Init ());
	}

	float stageStartTimer = 0;
    public int debugNaviID;
    /// <summary>
    /// Last floor TutorialPopups has seen; 0 means not yet recorded.
    /// </summary>
    public long oldFloor = 0;

	/// <summary>
	/// Shows pages 1 to 4 of "backfloor_popup". It waits for each to close (App.nowPopupObj
	/// becoming null) plus 0.05 s, then stores the completion key and clears the flags, so
	/// TutorialPopups and Update resume.
	/// </summary>
	IEnumerator BackFloorTutorial() {
		int num = 1;

        while(num <= 4) {

			TutorialController.instance.PopupChange (num, "backfloor_popup");
			while (App.nowPopupObj != null) {
				yield return null;
			}
			yield return new WaitForSeconds (0.05f);
			num++;
		}

		PlayerPrefs.SetInt ("looked_tutorial_backfloor_popup_complete", 1);

		lookedBackFloorTutorial = false;
		App.isTutorialPopupAnim = false;
		App.naviID = 0;

	}

	/// <summary>
	/// Same pattern as BackFloorTutorial with two "boss_popup" pages.
	/// </summary>
	IEnumerator BossTutorial() {
		int num = 1;

		while(num <= 2) {

			TutorialController.instance.PopupChange (num, "boss_popup");
			while (App.nowPopupObj != null) {
				yield return null;
			}
			yield return new WaitForSeconds (0.05f);
			num++;
		}

		PlayerPrefs.SetInt ("looked_tutorial_boss_popup_complete", 1);

		lookedBossTutorial = false;
		App.isTutorialPopupAnim = false;
		App.naviID = 0;

	}

	/// <summary>
	/// Same pattern with five "shop_popup" pages.
	/// </summary>
	IEnumerator ShopTutorial() {
		int num = 1;

		while(num <= 5) {

			TutorialController.instance.PopupChange (num, "shop_popup");
			while (App.nowPopupObj != null) {
				yield return null;
			}
			yield return new WaitForSeconds (0.05f);
			num++;
		}
		PlayerPrefs.SetInt ("looked_tutorial_shop_popup_complete", 1);

		lookedShopTutorial = false;
		App.isTutorialPopupAnim = false;
		App.naviID = 0;

	}
	/// <summary>
	/// Same pattern with a single "story_popup" page.
	/// </summary>
	IEnumerator StoryTutorial() {
		int num = 1;

		while(num <= 1) {

			TutorialController.instance.PopupChange (num, "story_popup");
			while (App.nowPopupObj != null) {
				yield return null;
			}
			yield return new WaitForSeconds (0.05f);
			num++;
		}
		PlayerPrefs.SetInt ("looked_tutorial_story_popup_complete", 1);

		lookedStoryTutorial = false;
		App.isTutorialPopupAnim = false;
		App.naviID = 0;

	}

	/// <summary>
	/// Unlike the others, the completion key is written before the page is shown, so it is set even
	/// if the coroutine stops early.
	/// </summary>
	IEnumerator ShareTutorial() {
		PlayerPrefs.SetInt ("looked_tutorial_share_popup_complete", 1);

		int num = 1;

		while(num <= 1) {

			TutorialController.instance.PopupChange (num, "share_popup");
			while (App.nowPopupObj != null) {
				yield return null;
			}
			yield return new WaitForSeconds (0.05f);
			num++;
		}

		lookedShareTutorial = false;
		App.isTutorialPopupAnim = false;
		App.naviID = 0;

	}

	/// <summary>
	/// Same pattern with five "gameover_popup" pages.
	/// </summary>
	IEnumerator GameOverTutorial() {
		int num = 1;

		while(num <= 5) {

			TutorialController.instance.PopupChange (num, "gameover_popup");
			while (App.nowPopupObj != null) {
				yield return null;
			}
			yield return new WaitForSeconds (0.05f);
			num++;
		}
		PlayerPrefs.SetInt ("looked_tutorial_gameover_popup_complete", 1);

		lookedGameOverTutorial = false;
		App.isTutorialPopupAnim = false;
		App.naviID = 0;

	}

	/// <summary>
	/// Returns true while a tutorial started earlier is still running, which makes Update skip the
	/// rest of the frame. The frame that starts one returns false. Example: the floor drops from 12
	/// to 11 with no completion key, so this frame starts BackFloorTutorial. Later frames return
	/// true until the coroutine clears lookedBackFloorTutorial. oldFloor is left at 12 until a
	/// later call finds the key set and takes the else branch.
	/// </summary>
	bool TutorialPopups() {
		if(oldFloor == 0) {
			oldFloor = App.floor;
		}else if (App.floor != oldFloor) {
			if (App.floor < oldFloor && !PlayerPrefs.HasKey("looked_tutorial_backfloor_popup_complete")) {
				if (lookedBackFloorTutorial) {
					return true;
				}
				lookedBackFloorTutorial = true;
				App.isTutorialPopupAnim = true;
				StartCoroutine (BackFloorTutorial());

			} else {
				oldFloor = App.floor;
			}
		}
        // Every tenth floor (10, 20, 30) triggers the boss tutorial until its key is stored.
        if(App.floor % 10 == 0) {
            if(!PlayerPrefs.HasKey("looked_tutorial_boss_popup_complete")) {
                if (lookedBossTutorial) {
                    return true;
                }
                lookedBossTutorial = true;
                App.isTutorialPopupAnim = true;
                StartCoroutine(BossTutorial());
            }
        }

        if (App.isGameOverAnim) {
            if (!PlayerPrefs.HasKey("looked_tutorial_gameover_popup_complete"))
            {
                if (lookedGameOverTutorial)
                {
                    return true;
                }
                lookedGameOverTutorial = true;
                App.isTutorialPopupAnim = true;
                StartCoroutine(GameOverTutorial());
            }
        }

        // naviID requests a tutorial directly; each coroutine sets it back to 0 when done.
        switch(App.naviID) {
			case 1:
				if (lookedBackFloorTutorial) {
					return true;
				}
				lookedBackFloorTutorial = true;
				App.isTutorialPopupAnim = true;
				StartCoroutine (BackFloorTutorial());
				break;
			case 2:
				if (lookedShopTutorial) {
					return true;
				}
				lookedShopTutorial = true;
				App.isTutorialPopupAnim = true;
				StartCoroutine (ShopTutorial());
				break;
			case 3:
				if (lookedStoryTutorial) {
					return true;
				}
				lookedStoryTutorial = true;
				App.isTutorialPopupAnim = true;
				StartCoroutine (StoryTutorial());
				break;
			case 4:
				if (lookedShareTutorial) {
					return true;
				}
				lookedShareTutorial = true;
				App.isTutorialPopupAnim = true;
				StartCoroutine (ShareTutorial());
				break;
		}

		return false;
	}

	public GameObject debugPopupObj;
	public GameObject debugWindowObj;
	public bool isTutorialPopupAnim;
	public bool lookedBackFloorTutorial = false;
	public bool lookedBossTutorial = false;
	public bool lookedShopTutorial = false;
	public bool lookedGameOverTutorial = false;
	public bool lookedStoryTutorial = false;
	public bool lookedShareTutorial = false;

    /// <summary>
    /// The public debug fields only mirror App values for viewing in the Inspector. With no network
    /// the whole frame is skipped, including those mirrors.
    /// </summary>
    void Update() {
		if (Application.internetReachability == NetworkReachability.NotReachable) {
			return;
		}

		debugNaviID = App.naviID;
		debugPopupObj = App.nowPopupObj;
		debugWindowObj = App.nowWindowObj;
		isTutorialPopupAnim = App.isTutorialPopupAnim;
		if (App.isInit == false || App.isFinish == true || this.isGameRoot == false || App.isLoadingAnim == true) {
			return;
		}
		if (TutorialPopups()) {
			return;
		}

		App.isTouchAble = true;

		UpdateProdSpeed ();
		UpdateBoost ();
		UpdateCoolTime ();

		// While a next-stage, retry or story animation is active, none of the battle updates below
		// run.
		if(App.isNextStageAnim == true || App.isRetryStageAnim == true || App.isStoryModeAnim == true) {
			//稼働無し
		} else if (App.isClearAnim == true) {
			this.ClearAnimation ();
		} else if (App.isGameOverAnim == true) {
			this.GameOverAnimation ();
		} else if (App.isStageStartAnim == true) {
			this.StageStartAnimation ();
		} else {
			if (App.isEffectAnim == true) {
				EffectAnimation ();
			}
			UpdateEnemyHP ();
			UpdateFriendHP ();
		}
    }

	/// <summary>
	/// The first call adds enemyGold once, guarded by isCoinGetAnim. After more than 1 s the clear
	/// sequence runs once and resets the flags that brought Update here.
	/// </summary>
	void ClearAnimation() {
		if (App.isCoinGetAnim == false) {
			App.isCoinGetAnim = true;
            App.AddProd (App.enemyGold);
		}
		timerClear += Time.deltaTime;
		if(timerClear > 1f){
			UserDataManager.instance.UserToApp();

			App.friendHP = App.FriendMAXHP;
			this.timerClear = 0.0f;
			App.isCoinGetAnim = false;
			App.isClearAnim = false;
			App.isEffectAnim = false;
            if (Server.GetBind("admode_inter") == "1") {
                for (int i = 0; i < this.floorCnt.Length; i++) {
                    // Example: range 1-10 with a maximum of 3. The third clear on floors 1 to 10
                    // resets the count to 0 and shows "floor_inter". The count is saved after
                    // every clear in the range.
                    if (this.floorRange[i*2]<= App.floor && App.floor <= this.floorRange[i * 2 + 1]) {
                        this.floorCnt[i] = this.floorCnt[i] + 1;
                        if(this.floorCnt[i] >= this.floorCntMAX[i]) {
                            this.floorCnt[i] = 0;
                            if(AdManager.ins != null) AdManager.ins.ShowInterstitial("floor_inter");
                        }
                        PlayerPrefs.SetInt("floor_cnt_" + i, this.floorCnt[i]);
                    }
                }
                int destroy_cnt = 10;
                // A missing or non-numeric binding keeps the default of 10.
                if (!int.TryParse(Server.GetBind("destroy_interval_interstitial_cnt"), out destroy_cnt)) destroy_cnt = 10;
                // With 10, wins 10, 20, 30 show the ad; a winCnt of 0 also matches.
                if (destroy_cnt > 0 && App.winCnt % destroy_cnt == 0 && AdManager.ins != null) {
                    AdManager.ins.ShowInterstitial("destroy_inter");
                }
            }

            if (Server.GetBind("is_careward_cpa") == "1") {
                Debug.Log("careward:" + Server.GetBind("careward_stage") + "/" + App.floor);
                // long.Parse throws if the binding is not a number.
                if (long.Parse(Server.GetBind("careward_stage")) == App.floor) {
                    IDManager.instance.EndTracking(1, (int)App.floor, ()=>{
                        AD_IGAWorks.instance.FirstTimeExperience("NotifyPid");
                    });
                }
            }
            if (Server.GetBind("is_tapjoy_cpe") == "1") {
                Debug.Log("tapjoy:" + Server.GetBind("tapjoy_stage_cpe") + "/" + App.floor);
                if (long.Parse(Server.GetBind("tapjoy_stage_cpe")) == App.floor) {
                    IDManager.instance.EndTracking(2, (int)App.floor, () => {
                        TapjoyLib.instance.NotifyPid(Server.GetBind("tapjoy_stage_cpe_id"));
                    });
                }
            }

            // The review prompt appears at most once, because the PlayerPrefs key is set right
            // after showing it, whatever the answer.
            if(Server.GetBind("is_review_popup_disp") == "1") {
				if(!PlayerPrefs.HasKey("tutorial_review_popup")) {
					DialogManager.instance.SetLabel (App.GetLang ("review_popup_button_mes_yes"), App.GetLang ("review_popup_button_mes_no"), App.GetLang ("review_popup_button_mes_submit"));
					DialogManager.instance.ShowSelectDialog (Server.GetBind("reviewPointMes"), (isRes)=>{
						if(isRes){
							StartCoroutine(ReviewManager.instance.LateReview());
						}
					});
					PlayerPrefs.SetInt("tutorial_review_popup",1);
				}
			}

			ReviewManager.instance.CheckPoint_Stage(App.stage);

			// Stage is 1-based, so row stage-1 is used. Column 2 holds a story index or "-", and
			// column 1 holds a final-boss marker or "-".
			string storyID = App.stagedata[App.stage-1][2];
			string setFinalBossFlag = App.stagedata[App.stage-1][1];
			//ストーリー用	
			if(storyID != "-"){
				int storyIndex;
				// A failed parse gives index 0.
				Int32.TryParse (storyID, out storyIndex);
				App.selectStoryID = storyIndex;

				// Moves the story from -1 (unread) to 0.
				if(App.cntLookedStory[storyIndex]<0){
					App.cntLookedStory[storyIndex] = 0;
				}
			}else{
				App.selectStoryID = 0;
			}

			// Wraps before the last row. With 51 rows, stage 50 becomes 0 and loopcnt rises; the
			// increment below then makes it 1 unless this row is a final boss.
			if(App.stage >= App.stagedata.GetLength(0) - 1){
				Debug.Log("Loop");
				App.stage = 0;
                App.loopcnt++;
			}

			//最終ボスだったとき
			if(setFinalBossFlag != "-"){
				Debug.Log("NextStage !!");
				App.isNextStageAnim = true;
				if(App.sceneName != "HomeScene"){
                    CameraUtility.instance.SceneTrans ("HomeScene");
                }
				if(App.nowPopupObj != null) {
					Destroy(App.nowPopupObj);
				}
				GameObject TutoObj = GameObject.Find ("TutorialPopup");
				if(TutoObj != null) {
					Destroy (TutoObj);
				}
                // A binding of "0" always shows the plain popup. Otherwise the reward-video
                // variant is used only when the order check passes and the limit check returns
                // true.
                if(Server.GetBind("reward_video_continuous_cnt_on_nextstage") == "0") {
                    Debug.Log("[NextStage] Open NextStagePopup");
                    Util.CreatePopup("Prefab/Popup/NextStagePopup", "NextStagePopup");
                } else {
                    if (PlayerPrefs.HasKey("rv_cc_on_nextstage")) {
                        PlayerPrefs.SetInt("rv_cc_on_nextstage", 0);
                    }
                    AdManager.ins.ConfirmLimitAction("rewardvideo", (res) => {
                        if(!AdManager.ins.VerifyOrder(Server.GetBind("reward_video_nextstage_order"))) {
                            Util.CreatePopup("Prefab/Popup/NextStagePopup", "NextStagePopup");
                        } else if(res) {
                            AdManager.ins.GetRewardVideoOrder(Server.GetBind("reward_video_nextstage_order"), false);
                            Util.CreatePopup("Prefab/Popup/NextStagePopup_2", "NextStagePopup");
                        } else {
                            Util.CreatePopup("Prefab/Popup/NextStagePopup", "NextStagePopup");
                        }
                    }, true);
                }
			}else{
				// With negative feedback on, stage and floor stay the same, but floor data is
				// still reloaded.
				if (App.isNegativeFeedBack == true) {
				} else {
					App.stage ++;
                    App.floor++;
                }
                App.LoadFloorData();
			}

			// Saves after every clear, whichever branch ran.
			UserDataManager.instance.AppToUser ();
			User.Save();
		}
	}

	/// <summary>
	/// Switches to HomeScene and waits more than 2 s. ShowGameOverPopup clears isGameOverAnim, so
	/// the popup is shown once.
	/// </summary>
	void GameOverAnimation() {
		if(App.sceneName != "HomeScene") {
            CameraUtility.instance.SceneTrans ("HomeScene");
        }
		timerGameOver += Time.deltaTime;
		if(timerGameOver > 2f){
			this.ShowGameOverPopup ();
		}
	}
	
	void ShowGameOverPopup(){
		App.isRetryStageAnim = true;
		timerGameOver = 0.0f;
		App.isGameOverAnim = false;
		if(App.nowPopupObj != null) {
			Destroy(App.nowPopupObj);
		}
        GameObject TutoObj = GameObject.Find ("TutorialPopup");
        if(TutoObj != null) {
            Destroy (TutoObj);
        }
        // Same choice as on next stage: the reward-video variant only when the binding is not "0",
        // the order verifies and the limit check returns true.
        if (Server.GetBind("reward_video_continuous_cnt_on_gameover") == "0") {
			Util.CreatePopup ("Prefab/Popup/GameOverPopup", "GameOverPopup");
        }else{
            if (PlayerPrefs.HasKey("rv_cc_on_gameover")) {
                PlayerPrefs.SetInt("rv_cc_on_gameover", 0);
            }
            AdManager.ins.ConfirmLimitAction("rewardvideo", (res) => {
                if(!AdManager.ins.VerifyOrder(Server.GetBind("reward_video_gameover_order"))) {
                    Util.CreatePopup("Prefab/Popup/GameOverPopup", "GameOverPopup");
                }else if(res) {
                    AdManager.ins.GetRewardVideoOrder(Server.GetBind("reward_video_gameover_order"), false);
                    Util.CreatePopup("Prefab/Popup/GameOverPopup_2", "GameOverPopup");
                }else{
                    Util.CreatePopup("Prefab/Popup/GameOverPopup", "GameOverPopup");
                }
            }, true);
        }
        int floor_cnt = 10;
        if (!int.TryParse(Server.GetBind("floor_interval_interstitial_cnt"), out floor_cnt)) floor_cnt = 10;
        // As with destroy_cnt, a failed parse keeps 10; with 10, game over on floors 10, 20, 30
        // shows one.
        if (floor_cnt > 0 && App.floor % floor_cnt == 0) {
            AdManager.ins.ShowInterstitial("floor_inter", null);
        }
    }
	
	/// <summary>
	/// Runs for about 0.2 s. Each frame it sets stopFloor to the next floor and saves it; the value
	/// read by GetData is overwritten at once.
	/// </summary>
	void StageStartAnimation(){
		stageStartTimer += Time.deltaTime;
		User.GetData("stopFloor", ref App.stopFloor);
		if (stageStartTimer > 0.2f) {
			stageStartTimer = 0f;
			App.isStageStartAnim = false;
		}
		App.stopFloor = App.floor + 1;
		User.SetData<long>("stopFloor", App.stopFloor);
	}


	/// <summary>
	/// After 2 s ends the effect. SPAttackEnd is called only while isTutorial[tutorialMAX] is
	/// false.
	/// </summary>
	void EffectAnimation(){
		timerEffect += Time.deltaTime;

		if (timerEffect > 2f) {
			timerEffect = 0f;
			App.isEffectAnim = false;

			if(TutorialController.instance != null && !App.isTutorial[TutorialController.tutorialMAX]) {
					TutorialController.instance.SPAttackEnd();
			}
		}
	}
	
	/// <summary>
	/// While isTutorial[tutorialMAX] is true the cooldown falls by frame time and is clamped at 0.
	/// In gameDebug it is forced to 0 every frame.
	/// </summary>
	void UpdateCoolTime(){
		if(App.isTutorial[TutorialController.tutorialMAX] == true) {
			User.GetData ("spAttackTimer", ref App.spAttackTimer);
			App.spAttackTimer -= Time.deltaTime;

			if (App.spAttackTimer < 0.0f) {
				App.spAttackTimer = 0f;
			}
			User.SetData<float> ("spAttackTimer", App.spAttackTimer);
		}

		if(App.gameDebug) {
			User.GetData ("spAttackTimer", ref App.spAttackTimer);
			App.spAttackTimer = 0f;

			if (App.spAttackTimer < 0.0f) {
				App.spAttackTimer = 0f;
			}
			User.SetData<float> ("spAttackTimer", App.spAttackTimer);
		}
	}

	/// <summary>
	/// Counts the boost down. On the frame it reaches zero, speed returns to 1.0 and
	/// UpdateProdSpeed is told to recompute. Example: a timer of 0.01 with deltaTime 0.016 gives
	/// -0.006, so the boost ends.
	/// </summary>
	void UpdateBoost() {
		User.GetData ("boostTimer", ref App.boostTimer);
		User.GetData ("prodBoostSpeed", ref App.prodBoostSpeed);
		
		if (App.boostTimer > 0f) {
			App.boostTimer -= Time.deltaTime;
			if(App.boostTimer <= 0f) {
				App.isUpdatedCharaSpeed = false;
				App.prodBoostSpeed = 1.0f;
			}
		}
		User.SetData<float> ("boostTimer", App.boostTimer);
		User.SetData<double> ("prodBoostSpeed", App.prodBoostSpeed);
	}

	void UpdateProdSpeed() {
		// The speed is recomputed only when isUpdatedCharaSpeed is false; UpdateBoost sets it to
		// false when the boost ends.
		if (App.isUpdatedCharaSpeed == false) {
			double charaProdSpeed = 0.0f;

			// Index 0 and negative speeds are skipped. Example: speeds {x, 2, 3, -1} with a boost
			// of 2 give (2+3)*2 = 10.
			for(int i = 1; i < App.charaSpeed.Length; i++){
				if (App.charaSpeed[i] < 0.0f) {
					continue;
				}
				charaProdSpeed += App.charaSpeed [i];
			}
			User.GetData("prodSpeed", ref App.prodSpeed);
			App.prodSpeed = charaProdSpeed * App.prodBoostSpeed;
			User.SetData ("prodSpeed", App.prodSpeed);

			App.isUpdatedCharaSpeed = true;
		}
	}

	/// <summary>
	/// Drains friend HP by 4 per second, but only after the tutorial flag is set and while no ad
	/// lock or indicator is showing. AddHurt's result becomes the game-over flag.
	/// </summary>
	void UpdateFriendHP(){
		if (App.isTutorial == null) {
			return;
		}
		if (TutorialController.instance == null) {
			return;
		}
		if (App.isTutorial [TutorialController.tutorialMAX] == false) {
			return;
		}
		if (AdManager.IsLockingNoAD ()) {
			return;
		}
		if (IndicatorManager.instance.IsShowing () == true) {
			return;
		}

		App.isGameOverAnim = App.AddHurt (-4 * Time.deltaTime);

		return;
	}

	void UpdateEnemyHP(){
		if (App.isTutorial [TutorialController.tutorialMAX] == true) {
			if (AdManager.IsLockingNoAD ()) {
				return;
			}
			if (IndicatorManager.instance.IsShowing () == true) {
				return;
			}

			// Damage per frame is production speed times frame time; for example 30 at a 0.02 s
			// frame gives 0.6. highDamage keeps the largest such value.
			float prodDamege = (float)App.prodSpeed * Time.deltaTime;
			App.isClearAnim  = App.AddDamage (-prodDamege, false);

			if (prodDamege > App.highDamage) {
				User.GetData ("highDamage", ref App.highDamage);
				App.highDamage = prodDamege;
				User.SetData<double> ("highDamage", App.highDamage);
			}
		}

		// Marks the enemy slot as destroyed whenever a clear is pending, even if the flag was set
		// earlier.
		if(App.isClearAnim == true) {
			App.battleDestroyMap[App.ENEMY_POSITION_ID] = 1;
		}
    }
}
