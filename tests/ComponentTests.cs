/*
 * Checks the game's scripts one at a time on objects built in code; each test starts with Game.New
 * and then plays with Game.Play, or with Scene.Play where single 1/60 s frames are counted. The
 * checks rely on the scene loop's order: Awake runs inside AddComponent, Start comes before the
 * first Update, and Destroy takes effect only at the end of a frame, so every removal is asserted
 * after a played frame. A destroyed object compares equal to null through the overloaded operator
 * while the variable still holds it, which is why removals are asserted with == null and not
 * Assert.Null.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using VelriNex;
using Xunit;

public class ComponentTests {
	/// <summary>
	/// Setting transform.parent also adds the child to the parent's children list, which
	/// Transform.Find and the enumerator walk.
	/// </summary>
	static GameObject Child (GameObject parent, string name) {
		GameObject child = new GameObject(name);
		child.transform.parent = parent.transform;
		return child;
	}

	[Fact]
	public void ActiveChangerAndDebugToolHideTheirObject () {
		Game.New();
		GameObject shown = new GameObject("Shown");
		ActiveChanger changer = shown.AddComponent<ActiveChanger>();
		// A script given the value 1 for the key keeps its object active, while the second script,
		// given only the key, hides its own.
		changer.key = "admode_inter";
		changer.value = "1";
		GameObject hidden = new GameObject("Hidden");
		hidden.AddComponent<ActiveChanger>().key = "admode_inter";
		GameObject debug = new GameObject("Debug");
		debug.AddComponent<DebugTool>();
		Game.Play(0.02f);
		Assert.True(shown.activeSelf);
		Assert.False(hidden.activeSelf);
		Assert.False(debug.activeSelf);
	}

	[Fact]
	public void AutoOrderInLayerDrawsLowerCharasInFront () {
		Game.New();
		GameObject root = new GameObject("Charas");
		SpriteRenderer[] images = new SpriteRenderer[2];
		for (int i = 0; i < 2; i++) {
			// Each image sits three levels down, as Chara_n/AnimRoot/Image; Chara_0 is at y 5 and
			// Chara_2 at y 1.
			GameObject image = Child(Child(Child(root, "Chara_" + i * 2), "AnimRoot"), "Image");
			image.transform.position = new Vector3(0, 5 - i * 4, 0);
			images[i] = image.AddComponent<SpriteRenderer>();
		}
		// Chara_1 has no image, so the list holds a null entry.
		Child(root, "Chara_1");
		root.AddComponent<AutoOrderInLayer>();
		Game.Play(0.02f);
		// Lower is drawn in front: the image at y 1 gets -50 and the one at y 5 gets -51.
		Assert.Equal(-51, images[0].sortingOrder);
		Assert.Equal(-50, images[1].sortingOrder);
		images[0].transform.position = new Vector3(0, -3, 0);
		Game.Play(0.02f);
		// At y -3 it is now the lower one and takes -50, so the orders follow the rank of y, not
		// its value.
		Assert.Equal(-50, images[0].sortingOrder);
	}

	[Fact]
	public void AutoScaleFollowsTheParentSize () {
		Game.New();
		GameObject parent = new GameObject("Parent");
		// Adding a RectTransform swaps out the plain Transform, so rect becomes the object's
		// transform, and setting its parent links the two objects.
		RectTransform parentRect = parent.AddComponent<RectTransform>();
		parentRect.sizeDelta = new Vector2 { x = 100, y = 50 };
		GameObject child = new GameObject("Child");
		RectTransform rect = child.AddComponent<RectTransform>();
		rect.parent = parentRect;
		child.AddComponent<AutoScale>();
		Game.Play(0.02f);
		Assert.Equal(parentRect.sizeDelta, rect.sizeDelta);
		// A later change of the parent size is copied as well, not only the first one.
		parentRect.sizeDelta = new Vector2 { x = 30, y = 20 };
		Game.Play(0.02f);
		Assert.Equal(parentRect.sizeDelta, rect.sizeDelta);
	}

	[Fact]
	public void BossPopupMesAndButtonNaviShowTheirText () {
		Game.New();
		// The expected message has two lines, compared with Environment.NewLine, which is what
		// App.Rep writes.
		App.selectPopupCharaID = 1;
		GameObject popup = new GameObject("BossPopup");
		TextMesh text = popup.AddComponent<TextMesh>();
		popup.AddComponent<BossPopupMes>();
		new GameObject("Navi").AddComponent<ButtonNavi>().OnClick();
		Game.Play(0.02f);
		Assert.Equal("A dark mage guards this floor." + Environment.NewLine + "Beat it to go on.", text.text);
		// GameObject.Find returns only active objects in the scene list, so the popup opened by
		// the click must be a live instance, not just a loaded prefab.
		Assert.NotNull(GameObject.Find("TutorialPopup"));
	}

	[Fact]
	public void BuyCheckDimsWhatTheChipsCantPay () {
		Game.New();
		GameObject button = new GameObject("Boost");
		SpriteRenderer sr = button.AddComponent<SpriteRenderer>();
		// The private field is set through reflection, as a scene file would set it.
		Scene.SetField(button.AddComponent<BuyCheck>(), "GetMoneyKey", "boost_popup_cost_1");
		User.chip = 99;
		Game.Play(0.02f);
		// At 99 chips the button is dimmed to half alpha, and at 100 it is back to full, so 100 is
		// the first amount that pays.
		Assert.Equal(0.5f, sr.color.a);
		User.chip = 100;
		Game.Play(0.02f);
		Assert.Equal(1f, sr.color.a);
	}

	[Fact]
	public void CharaButtonBuyIsHiddenForALockedChara () {
		Game.New();
		// Chara 2 is selected and has the count -1, so its buy button has its collider off and is
		// fully transparent.
		App.charaNum = new[] { 1, 0, -1 };
		App.selectPopupCharaID = 2;
		GameObject button = new GameObject("Buy");
		SpriteRenderer sr = button.AddComponent<SpriteRenderer>();
		BoxCollider2D bc = button.AddComponent<BoxCollider2D>();
		button.AddComponent<CharaButtonBuy>();
		Game.Play(0.02f);
		Assert.False(bc.enabled);
		Assert.Equal(0f, sr.color.a);
		// Once the count reaches 1, the collider turns back on and the button shows the buy
		// sprite.
		App.charaNum[2] = 1;
		Game.Play(0.02f);
		Assert.True(bc.enabled);
		Assert.Equal("Image/UI/bt_buy", sr.sprite.name);
	}

	[Fact]
	public void CharaPopupBGPlaysTheWalkAttackAndDestroyFrames () {
		Game.New();
		App.charaNum = new[] { 1, 0, 10 };
		// Chara 2 takes the third family in App.charaName, ninja.
		App.selectPopupCharaID = 2;
		GameObject bg = new GameObject("BG");
		SpriteRenderer sr = bg.AddComponent<SpriteRenderer>();
		CharaPopupBG anim = bg.AddComponent<CharaPopupBG>();
		// With single frames, the walk sprite is on letter a after the first frame and on b by the
		// eleventh.
		Scene.Play(1, 1f / 60);
		Assert.Equal("Image/chara/ninja02_01_a", sr.sprite.name);
		Scene.Play(10, 1f / 60);
		Assert.Equal("Image/chara/ninja02_01_b", sr.sprite.name);
		// Attack and destroy change the middle number to 03 and 02, walk uses 01, and each change
		// shows within one frame while the letter stays b.
		anim.ChangeSpriteAttack();
		Scene.Play(1, 1f / 60);
		Assert.Equal("Image/chara/ninja02_03_b", sr.sprite.name);
		anim.ChangeSpriteDestroy();
		Scene.Play(1, 1f / 60);
		Assert.Equal("Image/chara/ninja02_02_b", sr.sprite.name);
	}

	[Fact]
	public void CharaPopupMesShowsCostOrTheUnlockText () {
		Game.New();
		App.charaNum = new[] { 1, 2, -1 };
		// The speeds are zeros, so the text reads Speed 0; chara 2, with the count -1, is the
		// locked one.
		App.charaSpeed = new double[3];
		App.selectPopupCharaID = 1;
		GameObject popup = new GameObject("Mes");
		TextMesh text = popup.AddComponent<TextMesh>();
		popup.AddComponent<CharaPopupMes>();
		Game.Play(0.25f);
		Assert.StartsWith("Apprentice" + Environment.NewLine + "Speed 0", text.text);
		Assert.Contains("Owned 2  Cost 66", text.text);
		App.selectPopupCharaID = 2;
		Game.Play(0.2f);
		// A locked chara shows only its name and an unlock line, each followed by a line break,
		// with no speed or cost.
		Assert.Equal("Genin" + Environment.NewLine + "Unlocked by a Apprentice" + Environment.NewLine, text.text);
	}

	[Fact]
	public void CharaShopCanvasSitsAboveTheFooter () {
		Game.New();
		// With the footer at y 100, the canvas is expected at y 300; its x and z are kept.
		new GameObject("Footer").transform.position = new Vector3(0, 100, 0);
		GameObject canvas = new GameObject("Canvas");
		canvas.transform.position = new Vector3(7, 0, 3);
		canvas.AddComponent<CharaShopCanvasPosY>();
		Game.Play(0.02f);
		Assert.Equal(new Vector3(7, 300, 3), canvas.transform.position);
	}

	[Fact]
	public void DamageNumbersRiseFadeAndAreCappedAtThirty () {
		Game.New();
		// There are 31 numbers, one more than the cap, so the last one is gone after the first
		// frame.
		Text[] texts = new Text[31];
		for (int i = 0; i < texts.Length; i++) {
			GameObject number = new GameObject("Damage");
			texts[i] = number.AddComponent<Text>();
			number.AddComponent<DamageDispNum>();
		}
		Game.Play(1);
		Assert.True(texts[30] == null);
		Assert.True(texts[0].transform.position.y > 0);
		// After 1 s a number has risen and is about half faded; by 2.1 s it is removed.
		Assert.InRange(texts[0].color.a, 0.4f, 0.6f);
		Game.Play(1.1f);
		Assert.True(texts[0] == null);
		// Numbers destroyed before their time is up, as at a scene change, leave room for new ones.
		for (int i = 0; i < texts.Length; i++) texts[i] = new GameObject("Damage").AddComponent<Text>();
		for (int i = 0; i < 30; i++) texts[i].gameObject.AddComponent<DamageDispNum>();
		Game.Play(0.02f);
		for (int i = 0; i < 30; i++) UnityEngine.Object.Destroy(texts[i].gameObject);
		// Destroy takes effect only at the end of a frame, so this frame is played before the last
		// Text gets its script.
		Game.Play(0.02f);
		texts[30].gameObject.AddComponent<DamageDispNum>();
		Game.Play(0.02f);
		Assert.True(texts[30] != null);
	}

	[Fact]
	public void HomeButtonShowsTheSecondSpriteOnlyInHomeScene () {
		Game.New();
		GameObject button = new GameObject("Home");
		SpriteRenderer sr = button.AddComponent<SpriteRenderer>();
		DispHomeButtonChange change = button.AddComponent<DispHomeButtonChange>();
		// In HomeScene the button shows sprites[1] and in BattleScene sprites[0]; Assert.Same
		// checks for that very instance.
		change.sprites = new[] { new Sprite(), new Sprite() };
		App.sceneName = "HomeScene";
		Game.Play(0.02f);
		Assert.Same(change.sprites[1], sr.sprite);
		App.sceneName = "BattleScene";
		Game.Play(0.02f);
		Assert.Same(change.sprites[0], sr.sprite);
	}

	[Fact]
	public void EffectsLeaveAtAnimEndAndBloodIsCapped () {
		Game.New();
		GameObject[] effects = new GameObject[16];
		for (int i = 0; i < effects.Length; i++) effects[i] = new GameObject("Effect");
		effects[0].AddComponent<EffectBeam1Way>();
		effects[1].AddComponent<EffectBeam2Way>();
		effects[2].AddComponent<EffectCutter>();
		effects[3].AddComponent<EffectImpact>();
		// Twelve blood effects fill indices 4 to 15; the last one is gone after one frame, so
		// eleven may exist at once.
		for (int i = 4; i < effects.Length; i++) effects[i].AddComponent<EffectTishibuki>();
		Game.Play(0.02f);
		Assert.True(effects[15] == null);
		// SendMessage calls AnimEnd on every script of the object, as an animation event does; the
		// != null check skips the blood already removed.
		foreach (GameObject effect in effects) if (effect != null) effect.SendMessage("AnimEnd");
		Game.Play(0.02f);
		Assert.All(effects, effect => Assert.True(effect == null));
		// Blood destroyed before its AnimEnd, as at a scene change, leaves room for new blood.
		for (int i = 4; i < effects.Length; i++) {
			effects[i] = new GameObject("Effect");
			effects[i].AddComponent<EffectTishibuki>();
		}
		Game.Play(0.02f);
		// Indices 0 to 3 and 15 still hold destroyed objects, which the != null check skips.
		foreach (GameObject effect in effects) if (effect != null) UnityEngine.Object.Destroy(effect);
		Game.Play(0.02f);
		effects[0] = new GameObject("Effect");
		effects[0].AddComponent<EffectTishibuki>();
		Game.Play(0.02f);
		Assert.True(effects[0] != null);
	}

	[Fact]
	public void EnemyHPTextShowsHPOverMax () {
		Game.New();
		App.enemyHP = 1234;
		App.EnemyMAXHP = 2000;
		GameObject hp = new GameObject("EnemyHPText");
		Text text = hp.AddComponent<Text>();
		hp.AddComponent<EnemyHPText>();
		Game.Play(0.02f);
		// The expected text matches FormatUnit with 2 digits: 1234 divides once by 1000 to 1.234
		// and shows as 1.23K, 2000 as 2.00K, and 999 stays under 1000, so it is floored and gets
		// no suffix.
		Assert.Equal("1.23K/2.00K", text.text);
		App.enemyHP = 999;
		Game.Play(0.2f);
		Assert.Equal("999/2.00K", text.text);
	}

	[Fact]
	public void OnlyTheSingleFreeButtonStaysWhileTheWallIsClosed () {
		Game.New();
		GameObject single = new GameObject("Single");
		single.AddComponent<FreeButtonSingle>();
		GameObject twice = new GameObject("Double");
		twice.AddComponent<FreeButtonDouble>();
		// With IsOpenWallCheck returning false, the double button is gone after one frame while
		// the single one stays.
		Game.Play(0.02f);
		Assert.True(single != null);
		Assert.True(twice == null);
	}

	[Fact]
	public void ShadowFollowsTheEnemyInXAndTakesItsColor () {
		Game.New();
		GameObject enemy = new GameObject("Enemy");
		enemy.transform.position = new Vector3(10, 20, 0);
		SpriteRenderer enemySr = enemy.AddComponent<SpriteRenderer>();
		enemySr.sprite = new Sprite();
		enemySr.color = new Color(1, 0, 0, 1);
		GameObject shadow = new GameObject("Shadow");
		shadow.transform.position = new Vector3(0, 0, 5);
		SpriteRenderer sr = shadow.AddComponent<SpriteRenderer>();
		Shadow follow = shadow.AddComponent<Shadow>();
		follow.enemy = enemy;
		// The enemy at x 10, y 20 plus the offsets 1 and -2 gives 11 and 18, and z 5 is the
		// shadow's own.
		Scene.SetField(follow, "posOffset_X", 1f);
		Scene.SetField(follow, "posOffset_Y", -2f);
		Game.Play(0.02f);
		Assert.Equal(new Vector3(11, 18, 5), shadow.transform.position);
		enemy.transform.position = new Vector3(15, 40, 0);
		enemySr.sprite = null;
		Game.Play(0.02f);
		// After the enemy moves to x 15, y 40 and loses its sprite, x follows to 16 but y stays at
		// 18, and the shadow turns clear.
		Assert.Equal(new Vector3(16, 18, 5), shadow.transform.position);
		Assert.Equal(Color.clear, sr.color);
		// Reading a destroyed GameObject's transform throws here, so this passes only if the
		// shadow stops following once the enemy is gone and keeps its last place.
		UnityEngine.Object.Destroy(enemy);
		Game.Play(0.04f);
		Assert.Equal(new Vector3(16, 18, 5), shadow.transform.position);
	}

	[Fact]
	public void StageGageFillsFromTheFloor () {
		Game.New();
		// Floor 5 is expected to fill half the gauge.
		App.floor = 5;
		GameObject gage = new GameObject("StageGage");
		Image image = gage.AddComponent<Image>();
		gage.AddComponent<StageGage>();
		Game.Play(0.02f);
		Assert.Equal(0.5f, image.fillAmount);
	}
}
