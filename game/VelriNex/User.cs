using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace VelriNex
{
	/// <summary>
	/// The player's data: kept here while the game runs, written to PlayerPrefs by Save.
	/// </summary>
	public static class User
	{
		public static string language = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName;
		public static string languageFile, languageDir;
		public static double chip;

		static Dictionary<string, object> data = new Dictionary<string, object>();

		// Leaves value as it is when the key isn't held.
		public static void GetData<T> (string key, ref T value) {
			object held;
			if (data.TryGetValue(key, out held)) value = (T)held;
		}

		public static void SetData<T> (string key, T value) {
			data[key] = value;
		}

		public static void Save () {
			foreach (KeyValuePair<string, object> pair in data) {
				PlayerPrefs.SetString(pair.Key, Convert.ToString(pair.Value, CultureInfo.InvariantCulture));
			}
			PlayerPrefs.SetString("chip", chip.ToString(CultureInfo.InvariantCulture));
			PlayerPrefs.Save();
		}
	}
}
