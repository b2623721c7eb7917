/*
 * Opens the NaviPopup prefab, named TutorialPopup, when the button is clicked.
 */
using VelriNex;
using UnityEngine;

public class ButtonNavi : MonoBehaviour {

  /// <summary>
  /// クリック時
  /// </summary>
  public void OnClick()
  {
    Util.CreateGameObject("Prefab/Popup/NaviPopup", "TutorialPopup", null);
  }
}
