/*
 * Logs the is_debug setting and keeps this object active only when it is "1".
 */
using VelriNex;
using UnityEngine;

public class DebugTool : MonoBehaviour {

  // Use this for initialization
  private void Start () {
      Debug.Log("Debug Tool is_debug:" + App.GetLang("is_debug"));
      gameObject.SetActive(App.GetLang("is_debug") == "1");
  }
}
