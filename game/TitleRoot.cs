using System;
using System.Collections.Generic;
using UnityEngine;
using VelriNex;

public class TitleRoot : MonoBehaviour {

	void Awake () {
		Server.SetBind(Text("conf"));
		// SetBind has picked the language file for the device's language.
		App.lang = new Dictionary<string, string>();
		foreach (string[] row in Table(User.languageDir + "/" + User.languageFile)) {
			if (row.Length > 1 && !App.lang.ContainsKey(row[0])) App.lang.Add(row[0], row[1]);
		}
		App.chara = Table("chara");
		App.item = Table("item");
		App.stagedata = Table("stage");
		App.charaStatus = new string[App.chara.Length, 3];
		for (int i = 0; i < App.chara.Length; i++) {
			if (App.chara[i].Length < Enum.GetNames(typeof(CHARA_CSV)).Length) continue;
			for (int j = 0; j < 3; j++) App.charaStatus[i, j] = App.chara[i][(int)CHARA_CSV.WALK + j];
		}
	}

	static string Text (string path) {
		return ((TextAsset)Resources.Load(path)).text;
	}

	// Lines, then commas, as SetBind splits; the short row after the last line break stays.
	static string[][] Table (string path) {
		string[] lines = Text(path).Replace("\r", string.Empty).Split('\n');
		string[][] rows = new string[lines.Length][];
		for (int i = 0; i < lines.Length; i++) rows[i] = lines[i].Split(',');
		return rows;
	}
}
