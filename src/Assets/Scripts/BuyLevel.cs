/*
 * Holds the shared buy-confirmation panel and buttons that ButtonLevel uses. It hides the panel on
 * No and plays a one-shot click from the AudioSource on the same object.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Xml.Serialization;


public class BuyLevel : MonoBehaviour {

	public Button _okBuy;
	public Button _noBuy;
	public GameObject _panelBuy;
	AudioSource _audio;
	public AudioClip _clip;

	// Use this for initialization
	void Start () {
		_audio = GetComponent<AudioSource> ();
	}
	public void ButtonNo()
	{
		_panelBuy.SetActive (false);
	}

	public void PlayClickSound()
	{
		_audio.PlayOneShot (_clip);
	}

}
