// Stand-in for NGUI's Localization (string table by key); a plain stand-in reading Resources "Localization" (key,English lines).
using System.Collections.Generic;
using UnityEngine;

public static class Localization {
	static Dictionary<string, string> table;
	static string lang = "English";

	static Localization () { Host.OnReset += () => { table = null; lang = "English"; }; }

	public static string language {
		get { return lang; }
		set {
			lang = value;
			foreach (var t in Object.FindObjectsOfType<Transform>())
				if (t.gameObject.activeInHierarchy) t.gameObject.SendMessage("OnLocalize", null, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>
	/// This stub keeps only the text after each line's first comma, whatever language is set, so
	/// setting language changes no string; NGUI's Localization takes the column of the chosen
	/// language.
	/// </summary>
	public static string Get (string key) {
		if (table == null) {
			table = new Dictionary<string, string>();
			var ta = Resources.Load<TextAsset>("Localization");
			if (ta != null) {
				var lines = ta.text.Split('\n');
				for (int i = 1; i < lines.Length; i++) {
					int c = lines[i].IndexOf(',');
					// Values are taken as raw text, with no handling of quoted fields holding
					// commas or line breaks, which NGUI's CSV reader parses.
					if (c > 0) table[lines[i].Substring(0, c)] = lines[i].Substring(c + 1).TrimEnd('\r');
				}
			}
		}
		string s;
		return key != null && table.TryGetValue(key, out s) ? s : key;
	}
}
