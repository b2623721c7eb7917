/*
 * Keeps this object active only if the server binding for key equals value.
 */
using VelriNex;
using UnityEngine;

public class ActiveChanger : MonoBehaviour
{
  public string key;
  public string value;
  
  // Use this for initialization
  private void Start () {
    gameObject.SetActive(Server.GetBind(key) == value);
  }
}
