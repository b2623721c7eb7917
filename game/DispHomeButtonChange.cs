/*
 * Each frame, shows sprites[1] while App.sceneName is "HomeScene" and sprites[0] in any other
 * scene.
 */
using UnityEngine;
using VelriNex;

public class DispHomeButtonChange : MonoBehaviour {
	public Sprite[] sprites = new Sprite[2];
	SpriteRenderer sr;

	void Start () {
		sr = GetComponent<SpriteRenderer>();
	}

	void Update () {
		if(App.sceneName == "HomeScene"){
			sr.sprite = sprites[1];
		}else{
			sr.sprite = sprites[0];
		}
	}
}
