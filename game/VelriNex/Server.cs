/*
 * Keeps the server endpoint addresses and a shared key-value table read from a configuration text.
 * SetBind must run first: it fills the bind table, then picks User.languageFile and
 * User.languageDir for User.language. GetBind reads that table.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace VelriNex
{
    public static class Server
    {

        public static string SERVER_ROOT = "https://server.example/spapp";
        public static string AMS_UPLOAD = "https://server.example/spapp/upload.php";
        public static string AMS_DOWNLOAD = "https://server.example/spapp/download.php";
        public static string AMS_TIME = "https://server.example/spapp/time.php";
        public static string AMS_TIMEFORMAT = "https://server.example/spapp/time_format.php";

        public static string APP_ROOT_DIRECTORY = App.appName;
        public static string APP_ROOT = SERVER_ROOT + "/" + APP_ROOT_DIRECTORY;
        public static string AMS_CHIP_API = SERVER_ROOT + "/" + APP_ROOT_DIRECTORY + "/chip_api_v3.php";

		#region Bind
		public static Dictionary<string, string> bind;

		public static void SetBind(string conf) {
			bind = new Dictionary<string, string>();

			// Each line is read as "key,value" with carriage returns stripped; fields after the
			// second comma are ignored, and blank keys, short lines and repeated keys are skipped.
			var lines = conf.Replace("\r", string.Empty).Split(new string[] {"\n"},StringSplitOptions.None);

			foreach(var line in lines) {
				var data = line.Split(new string[] {","},StringSplitOptions.None);

				var key = data[0];
				if(key == string.Empty) {
					continue;
				}
				if(data.Length < 2) {
					Debug.Log("Failed SetBind length:" + key);
					continue;
				}
				if(bind.ContainsKey(key)) {
					Debug.Log("Failed SetBind duplicate:" + key);
					continue;
				}

				var value = data[1].Replace("\\", System.Environment.NewLine);
				bind.Add(key, value);
			}

			// These three keys must be present, or the indexer throws KeyNotFoundException.
			var use_language   = bind["use_language"];
			var language_file  = bind["language_file"];
			var language_dir   = bind["language_dir"];

            // 言語コード検索
			var l_type = use_language.Split('|');
			var l_index = 0;
			for(l_index = 0; l_index < l_type.Length; l_index++) {
				if(User.language == l_type[l_index]) {
					break;
				}
			}
			// With no match the loop ends at l_type.Length, so the first language is used; for
			// "ja|en" and language "fr", index 0 is chosen.
			if(l_index == l_type.Length) {
				l_index = 0;
			}

            // 設定
			var l_files = language_file.Split('|');
			var l_dirs = language_dir.Split('|');

			// The file and directory lists are matched to the language list by position.
			User.languageFile = l_files[l_index];
			User.languageDir  = l_dirs[l_index];
		}

		public static string GetBind(string key) {

			// Before SetBind, it logs an error once and creates an empty table, so later calls
			// return an empty string without logging.
			if(bind == null) {
				bind = new Dictionary<string, string>();
				Debug.LogError("初期化される前に GetBindが呼び出されました :" + key);
				return string.Empty;
			}

			if(bind.ContainsKey(key)) {
				return bind[key];
			} else {
				return string.Empty;
			}
		}
		#endregion

    }
}
