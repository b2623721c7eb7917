/*
 * Instantiates a Resources prefab under a new name and an optional parent; CreatePopup also stores
 * the result in App.nowPopupObj, replacing the previous popup reference.
 */
using UnityEngine;

namespace VelriNex
{
	public static class Util
	{
		// Instantiates the prefab at path in Resources.
		public static GameObject CreateGameObject (string path, string name, GameObject parent) {
			GameObject obj = (GameObject)GameObject.Instantiate(Resources.Load(path));
			obj.name = name;
			if (parent != null) obj.transform.parent = parent.transform;
			return obj;
		}

		public static GameObject CreatePopup (string path, string name) {
			App.nowPopupObj = CreateGameObject(path, name, null);
			return App.nowPopupObj;
		}
	}
}
