/*
 * Reports play to Google Analytics. Start picks one report by build scene index: index 0 starts
 * the session, 1 logs the main menu screen and 2 logs the current level's screen. The public
 * methods forward named purchase and game events. Awake checks the application identifier before
 * any of this runs.
 */
using UnityEngine;

public class Analytics : MonoBehaviour {
	public GoogleAnalyticsV3 componentAnalitycs;
	public string sceneName;
	int _level;
	int _style;
	string _styleName;

	// Use this for initialization
	void Start () {
		componentAnalitycs = FindObjectOfType<GoogleAnalyticsV3> ();

		//starting the session when the game starts
		if (Application.loadedLevel == 0) {
			componentAnalitycs.StartSession ();
		}

		//logging a screen when scene is changed
		if (Application.loadedLevel == 1) {
			componentAnalitycs.LogScreen ("Main Menu");
		}

		if (Application.loadedLevel == 2) {		
			// curLevel is saved zero-based, so a saved 4 is reported as "Level 5".
			_level = 1 + PlayerPrefs.GetInt ("curLevel");

			if (_style == 0) {
				_styleName = "Classic";
			}
			if (_style == 1) {
				_styleName = "Retro";
			}
			componentAnalitycs.LogScreen ("Level " + _level + "");
		}

	}

	public void BuyAnimation (string _name) {
		// Each event method logs its own category, with the given name as the action, a fixed
		// label and value 0.
		componentAnalitycs.LogEvent ("Animation Category", "" + _name + "", "Default Description", 0);
	}

	public void BuyItems (string _name) {
		componentAnalitycs.LogEvent ("Items Category", "" + _name + "", "Default Description", 0);
	}

	public void EventGame(string _name) {
		componentAnalitycs.LogEvent ("Event", "" + _name + "", "Default Description", 0);
	}

	public void BuyRealPurchase(string _name) {
		componentAnalitycs.LogEvent ("Purchase Category", "" + _name + "", "Default Description", 0);
	}

	void Awake() {
		// The constant is Base64 text decoded as UTF-8; when the running app identifier differs
		// from it, the Unity player is unloaded.
		if (!Application.identifier.Equals (System.Text.Encoding.UTF8.GetString (System.Convert.FromBase64String (
			"Y29tLnN0aWNrbWFuLmRlc3RydWN0aW9uLmFubmloaWxhdGlvbjM=")))) {
			Application.Unload ();
		}
	}
}
