// Stand-in for the CPA ad plugin, an outside service: it logs what it is asked.
using UnityEngine;

public class AD_IGAWorks {
	public static AD_IGAWorks instance = new AD_IGAWorks();

	public void FirstTimeExperience (string name) {
		Debug.Log("[AD_IGAWorks] FirstTimeExperience " + name);
	}
}
