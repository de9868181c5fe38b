/*
 * A price button that unlocks its parent button for score. Start locks the parent unless
 * PlayerPrefs under Name holds 1. Update enables this button and its animator only while
 * GameController.totalScore covers the price. ConfirmBuy opens the shared panel from BuyLevel and
 * points its OK button at this instance. Buy deducts the price, saves both the score and the
 * unlock, and hides this button.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonLevel : MonoBehaviour {
	public string Name = "level";
	public int price;
	Button ok;
	GameObject _panel;
	BuyLevel _mMenu;
	GameController _gController;
	int totalScore;
	Button _btn;
	Text _txt;
	int state;
	Button _parentButton;
	bool purchased;
	Animator _anim;

	public bool _btnSkin;

	Color _col1 = new Color(0f, 0f, 0f, 1f);
	Color _col2 = new Color(0f, 1f, 0f, 1f);
	// Use this for initialization
	void Start () {
		_gController = FindObjectOfType<GameController> ();
		_mMenu = FindObjectOfType<BuyLevel> ();
		ok = _mMenu._okBuy;
		_panel = _mMenu._panelBuy;
		_btn = GetComponent<Button> ();
		_txt = GetComponentInChildren<Text> ();
		_anim = GetComponentInChildren<Animator> ();
		_anim.enabled = false;

		// The parent must have a Button; it stays non-interactable until the level is purchased.
		_parentButton = transform.parent.gameObject.GetComponent<Button> ();
		_parentButton.interactable = false;

		_txt.text = "" + price + "";


		if (PlayerPrefs.HasKey (""+ Name + "")) {
			state = PlayerPrefs.GetInt (""+Name+"");
		}

		if (state == 1) {
			_parentButton.interactable = true;
			purchased = true;
		}
	}
	
	// Update is called once per frame
	void Update () {		
		if (purchased == false) {
			// totalScore is copied here every frame and Buy checks this copy, so it is 0 until
			// Update has run.
			totalScore = _gController.totalScore;
			if (totalScore < price) {				
				_btn.interactable = false;
				_anim.enabled = false;
			} else
			{
				_btn.interactable = true;	
				_anim.enabled = true;
			}
		} else {
			// Purchased buttons hide themselves, including those already unlocked at load.
			gameObject.SetActive (false);
		}
	}

	public void ConfirmBuy()
	{
		_panel.SetActive (true);
		// The panel and OK button are shared by all price buttons, so old listeners are cleared
		// before this button's Buy and then the click sound are added.
		ok.onClick.RemoveAllListeners ();
		ok.onClick.AddListener (() => {Buy();});
		ok.onClick.AddListener (() => {_mMenu.PlayClickSound();});
	}
	public void Buy()
	{

		if (totalScore >= price) {
			state = 1;
			purchased = true;
			_parentButton.interactable = true;
			// For example, price 1000 with 1500 points leaves 500, which is saved to "totalScore".
			_gController.totalScore -= price;
			PlayerPrefs.SetInt ("totalScore", _gController.totalScore);
			PlayerPrefs.SetInt (""+Name+"", state);
			gameObject.SetActive (false);
			_panel.SetActive (false);			
			if (Application.loadedLevel == 2) {
				FindObjectOfType<PushVehicle> ().RefreshPurchase ();

			}

			// Unlocking "level9" also unlocks vehicle8 and makes vehicle index 8 the current
			// player.
			if (Name == "level9") {
				PlayerPrefs.SetInt ("vehicle8", state);
				PlayerPrefs.SetInt ("curPlayer", 8);
			}

		}
	}
	

}
