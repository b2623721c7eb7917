// Stand-in for the CPE ad plugin, an outside service: it logs what it is asked.
using UnityEngine;

public class TapjoyLib {
	public static TapjoyLib instance = new TapjoyLib();

	public void NotifyPid (string id) {
		Debug.Log("[TapjoyLib] NotifyPid " + id);
	}
}
