/*
 * Sets the first child Text to the localized word for Key from LocalizationManager.instance, on
 * Start and whenever RefreshString is called again.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocaleString : MonoBehaviour {

	public string Key;
	// Use this for initialization
	void Start () {
		RefreshString ();
	}

	public void RefreshString()
	{
		GetComponentInChildren<Text> ().text = LocalizationManager.instance.GetWord (Key);

	}
}
