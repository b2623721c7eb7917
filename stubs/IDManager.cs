// Stand-in for the tracking service, an outside server: it logs the call and reports it done.
using System;
using UnityEngine;

public class IDManager {
	public static IDManager instance = new IDManager();

	public void EndTracking (int kind, int floor, Action done) {
		Debug.Log("[IDManager] EndTracking " + kind + " floor " + floor);
		done();
	}
}
