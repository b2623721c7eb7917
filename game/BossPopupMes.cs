/*
 * Sets the text mesh to the localized boss message for the selected popup character.
 */
using UnityEngine;
using VelriNex;

public class BossPopupMes : MonoBehaviour {
	TextMesh uText;

	void Start () {
		uText = GetComponent<TextMesh>();
		uText.text = App.Rep(App.GetLang("boss_popup_mes_" + App.selectPopupCharaID));
	}
}
