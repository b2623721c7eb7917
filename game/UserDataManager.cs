/*
 * Copies six App fields into User's keyed store with AppToUser and back with UserToApp, under the
 * same key names.
 */
using UnityEngine;
using VelriNex;

public class UserDataManager : MonoBehaviour {
	public static UserDataManager instance;

	void Awake () {
		instance = this;
	}

	public void AppToUser () {
		User.SetData("floor", App.floor);
		User.SetData("stage", App.stage);
		User.SetData("loopcnt", App.loopcnt);
		User.SetData("spAttackTimer", App.spAttackTimer);
		User.SetData("boostTimer", App.boostTimer);
		User.SetData("prodBoostSpeed", App.prodBoostSpeed);
	}

	/// <summary>
	/// A key that was never set leaves its App field as it is, because GetData only assigns when
	/// the key is held.
	/// </summary>
	public void UserToApp () {
		User.GetData("floor", ref App.floor);
		User.GetData("stage", ref App.stage);
		User.GetData("loopcnt", ref App.loopcnt);
		User.GetData("spAttackTimer", ref App.spAttackTimer);
		User.GetData("boostTimer", ref App.boostTimer);
		User.GetData("prodBoostSpeed", ref App.prodBoostSpeed);
	}
}
