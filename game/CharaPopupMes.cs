/*
 * Rebuilds the selected character's popup text every 0.2 seconds. The first line is the title for
 * its evolution level. After it comes either the unlock text for a locked character or its stats
 * message, with touch power, speed, cost, owned count and title placeholders filled in.
 */
using System.Collections;
using System.Text;
using UnityEngine;
using VelriNex;

public class CharaPopupMes : MonoBehaviour {
	TextMesh uText;

	int evo;
	string nowEvo = string.Empty;

	void Start () {
		uText = GetComponent<TextMesh>();
		StartCoroutine(IUpdate());
	}

	IEnumerator IUpdate() {
		while (true) {
			yield return new WaitForSeconds(0.2f);

			StringBuilder sb = new StringBuilder();
			nowEvo = App.JudgeCharaEvo(App.selectPopupCharaID);
			// Maps the evolution prefix to a title index; any other value leaves evo as it was on
			// the previous pass.
			switch (nowEvo) {
			case "" :
				evo = 0;
				break;
			case "v1_" :
				evo = 1;
				break;
			case "v2_" :
				evo = 2;
				break;
			}

			// The TITLE column holds '|'-separated titles, one per evolution level, so it needs at
			// least evo + 1 entries.
			string[] titles = App.chara[App.selectPopupCharaID][(int)CHARA_CSV.TITLE].Split("|"[0]);
			sb.AppendLine(titles[evo]);

			// A locked character (-1) shows the unlock text from LOCK_MES, which quotes the
			// previous character's title. So this branch requires an ID of at least 1.
			if(App.charaNum[App.selectPopupCharaID] == -1){
				// Reuses evo for the previous character's evolution level, which picks the title
				// quoted in the unlock text.
				nowEvo = App.JudgeCharaEvo(App.selectPopupCharaID -1);
				switch (nowEvo) {
				case "" :
					evo = 0;
					break;
				case "v1_" :
					evo = 1;
					break;
				case "v2_" :
					evo = 2;
					break;
				}

				string[] titles2 = App.chara[App.selectPopupCharaID-1][(int)CHARA_CSV.TITLE].Split("|"[0]);

				sb.AppendLine(App.Rep(App.chara[App.selectPopupCharaID][(int)CHARA_CSV.LOCK_MES]).Replace("%chara_title%","" + titles2[evo])
				);
			}else{
				double cost = 0D;
				double down = 0D;
				long charaNum = App.charaNum[App.selectPopupCharaID];
				// A value that fails to parse leaves cost at 0 before scaling.
				double.TryParse(App.chara[App.selectPopupCharaID][(int)CHARA_CSV.COST], out cost);
				double.TryParse(App.chara[App.selectPopupCharaID][(int)CHARA_CSV.RATE], out down);
				// Turns the CSV base cost into the displayed cost through Calc.CostChara, using
				// the owned count and character ID.
				cost = Calc.CostChara(cost, charaNum, App.selectPopupCharaID);



				sb.AppendLine(App.Rep(App.chara[App.selectPopupCharaID][(int)CHARA_CSV.MES])
					.Replace("%touchPower%","" + NumberUtility.FormatUnit(App.touchPower,2))
					.Replace("%charaSpeed_" + App.selectPopupCharaID + "%","" + NumberUtility.FormatUnit(App.charaSpeed[App.selectPopupCharaID],2))
					.Replace("%chara_cost%","" + NumberUtility.FormatUnit(cost,2))
					.Replace("%chara_have%","" + charaNum)
					.Replace("%chara_title%","" + titles[evo])
				);
			}
			// The whole text is replaced each pass, so changed counts show up within 0.2 seconds.
			uText.text = sb.ToString();
		}
	}

}
