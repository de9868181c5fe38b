/*
 * Toggles the blood option, shown on the button label as "on" or "off". It loads the option from
 * the "Blood" preference (1 on, 0 off), pushes it into GameController.onBlood and saves every
 * change.
 */
using UnityEngine;
using UnityEngine.UI;

public class BloodBtn : MonoBehaviour {

	public bool slowMo;
	Text _txt;

	GameController _gController;

	// Use this for initialization
	void Start () {
		_txt = GetComponentInChildren<Text> ();
		_gController = FindObjectOfType<GameController> ();
		// With no saved key, or a value other than 0 or 1, slowMo keeps its Inspector value.
		if (PlayerPrefs.HasKey ("Blood")) {
			if (PlayerPrefs.GetInt ("Blood") == 0) {
				slowMo = false;
			}

			if (PlayerPrefs.GetInt ("Blood") == 1) {
				slowMo = true;
			}
		}

		if (slowMo == true) {
			_txt.text = "on";
		} else
			_txt.text = "off";

		_gController.onBlood = slowMo;
	}

	public void ChangeSlowMo(){
		slowMo = !slowMo;
		if (slowMo == true) {
			_txt.text = "on";
		} else
			_txt.text = "off";
		
		_gController.onBlood = slowMo;
		// Saved as 1 or 0 so that Start reads it back the same way.
		PlayerPrefs.SetInt ("Blood", slowMo ? 1 : 0);
	}

	// Update is called once per frame
	void Update () {
	}
}
