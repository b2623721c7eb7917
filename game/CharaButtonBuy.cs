/*
 * Shows or hides the buy button for the popup's selected character, going by that character's
 * owned count in App.charaNum and re-checking it every frame.
 */
using UnityEngine;
using VelriNex;


public class CharaButtonBuy : MonoBehaviour {
	SpriteRenderer sr;
	BoxCollider2D bc;

	int num;

	void Start () {
		sr = GetComponent<SpriteRenderer>();
		bc = GetComponent<BoxCollider2D>();

		num = App.charaNum[App.selectPopupCharaID];
		UpdateBuyButton();
	}

	void Update () {
		// Redraws only when the count differs from the value cached at the last check.
		if(num != App.charaNum[App.selectPopupCharaID]){
			num = App.charaNum[App.selectPopupCharaID];
			UpdateBuyButton();
		}
	}

	void UpdateBuyButton(){
		// A count of -1 makes the button fully transparent and unclickable by turning off its
		// collider.
		if(App.charaNum[App.selectPopupCharaID] == -1){
			sr.sprite = (Sprite)Resources.Load("Image/UI/bt_buy",typeof(Sprite));
			sr.color = new Color(0,0,0,0);
			bc.enabled = false;
		}else{
			sr.sprite = (Sprite)Resources.Load("Image/UI/bt_buy",typeof(Sprite));
			sr.color = new Color(1,1,1,1);
			bc.enabled = true;
		}
	}

}
