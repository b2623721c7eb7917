/*
 * Animates the selected popup character's sprite. Each Update advances one tick through the frame
 * codes of the current animation mode and loads the matching image from Resources. Public methods
 * switch the mode between walk, attack and destroy.
 */
using UnityEngine;
using VelriNex;

public class CharaPopupBG : MonoBehaviour {
	int charanum = 0;
	string nowEvo = string.Empty;
	string mode = "";

	int animCnt = 0;
	/// <summary>
	/// Number of Update calls that each animation frame stays on screen.
	/// </summary>
	static int animChangeCnt = 10;
	int animMode = (int)AnimMode.walk;
	string nowSprite = string.Empty;

	SpriteRenderer sr;

	int id;

	// Use this for initialization
	void Start () {
		sr = GetComponent<SpriteRenderer>();

		id = App.selectPopupCharaID;

		Debug.Log("selectPopupCharaID:" + id);

		mode = App.selectPopupCharaMode;
		animMode = (int)AnimMode.walk;
	}

	// Update is called once per frame
	void Update () {
		Anim();
	}

	void ChangeSprite(string key) {
		int evo = App.GetIntCharaEvo(id) + 1;

		// The row of charaStatus is animMode-1 (walk 0, destroy 1, attack 2), and the character
		// within it is animCnt/animChangeCnt; e.g. animCnt 25 gives index 2, so the path ends in
		// that row's third character.
		key = string.Format(key, id+1, App.charaName[id%App.charaName.Length], evo, animMode, App.charaStatus[id,animMode-1].Substring(animCnt/animChangeCnt,1));

		// Caching the last key means the sprite is loaded only when the frame actually changes.
		if (nowSprite != key) {
			nowSprite = key;

			if (sr == null)
				sr = transform.GetComponent<SpriteRenderer>();

			if (sr != null) {
				sr.sprite = (Sprite)Resources.Load(key, typeof(Sprite));
			}
		}
	}

	public void ChangeSpriteAttack(){
		animMode = (int)AnimMode.attack;
	}
	public void ChangeSpriteWalk(){
		animMode = (int)AnimMode.walk;
	}
	public void ChangeSpriteDestroy(){
		animMode = (int)AnimMode.destroy;
	}

	void Anim () {
		animCnt++;
		// Wraps once every character has been shown for animChangeCnt ticks; a 4-character row
		// cycles animCnt through 0 to 39.
		if(animCnt >= App.charaStatus[id,animMode-1].Length * animChangeCnt){
			animCnt = 0;
		}
		ChangeSprite ("Image/chara/{1}{2:D2}_{3:D2}_{4}");
	}


	private enum AnimMode
	{
		none,
		walk,
		destroy,
		attack
	}


}
