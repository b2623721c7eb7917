// Stand-in for the native dialog plugin: it logs the dialog and answers with the first button.
using System;
using UnityEngine;

public class DialogManager {
	public static DialogManager instance = new DialogManager();
	string[] labels = new string[0];

	public void SetLabel (string yes, string no, string submit) {
		labels = new string[] { yes, no, submit };
	}

	public void ShowSelectDialog (string message, Action<bool> callback) {
		Debug.Log("[DialogManager] " + message.Replace(Environment.NewLine, " ") + " [" + string.Join("/", labels) + "]");
		callback(true);
	}
}
