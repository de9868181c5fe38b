/*
 * A singleton created on first use that reads the Localization text resource once, one key=value
 * pair per line, trimmed. Lines without exactly one '=' are skipped, later duplicate keys win, and
 * GetWord returns the key itself when it is missing.
 */
using UnityEngine;
using System.Collections.Generic;

public class LocalizationManager {

	static LocalizationManager _instance;
	Dictionary<string, string> _words = new Dictionary<string, string> ();

	public static LocalizationManager instance {
		get {
			if (_instance == null) {
				_instance = new LocalizationManager ();
			}
			return _instance;
		}
	}

	LocalizationManager () {
		foreach (string line in Resources.Load<TextAsset> ("Localization").text.Split ('\n')) {
			string[] pair = line.Split ('=');
			if (pair.Length == 2) {
				_words [pair [0].Trim ()] = pair [1].Trim ();
			}
		}
	}

	public string GetWord(string key)
	{
		string word;
		return _words.TryGetValue (key, out word) ? word : key;
	}
}
