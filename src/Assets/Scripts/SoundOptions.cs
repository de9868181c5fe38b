/*
 * A global sound toggle: a "sound" value of 0 means on (volume 1, on sprite) and 1 means muted.
 */
using UnityEngine;
using UnityEngine.UI;

public class SoundOptions : MonoBehaviour {
	public Sprite _spOn;
	public Sprite _spOff;
	bool _on;
	int mute;
	public Image img;
	// Use this for initialization
	void Start () {
		_on = true;
		if (PlayerPrefs.HasKey ("sound")) {
			mute = PlayerPrefs.GetInt ("sound");
		}

		if (mute == 0) {
			img.sprite = _spOn;
			AudioListener.volume = 1f;
		}
		if (mute == 1) {
			img.sprite = _spOff;
			AudioListener.volume = 0f;
		}
	}

	public void ChangeSound(){
		// 1 - mute flips 0 to 1 and 1 to 0.
		mute = 1 - mute;
		if (mute == 0) {
			mute = 0;
			img.sprite = _spOn;
			AudioListener.volume = 1f;
		}
		if (mute == 1) {
			mute = 1;
			img.sprite = _spOff;
			AudioListener.volume = 0f;
		}
		// Saved so that Start restores the same state.
		PlayerPrefs.SetInt ("sound",mute);

	}
	
	// Update is called once per frame
	void Update () {
	}
}
