// Stand-in for the ad plugin, an outside service: no ads are shown, and it logs what it is asked.
using System;
using UnityEngine;

public class AdManager {
	public static AdManager ins = new AdManager();

	public static bool IsLockingNoAD () {
		return false;
	}

	public void ShowInterstitial (string key, Action onClose = null) {
		Debug.Log("[AdManager] ShowInterstitial " + key);
		if (onClose != null) onClose();
	}

	// No reward video can be shown here.
	public void ConfirmLimitAction (string kind, Action<bool> callback, bool flag) {
		Debug.Log("[AdManager] ConfirmLimitAction " + kind + ": no video");
		callback(false);
	}

	public bool VerifyOrder (string order) {
		return order != string.Empty;
	}

	public void GetRewardVideoOrder (string order, bool flag) {
		Debug.Log("[AdManager] GetRewardVideoOrder " + order);
	}
}
