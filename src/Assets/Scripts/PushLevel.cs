/*
 * Shows a badge counting how many level unlocks the saved score can pay for, or hides it when
 * there are none.
 */
using UnityEngine;
using UnityEngine.UI;

public class PushLevel : MonoBehaviour {
	public GameObject _push;
	public int[] price;
	public bool[] open;
	int _avaliable;
	GameController _gController;
	int _totalScore;

	// Use this for initialization
	void Start () {
		_gController = FindObjectOfType<GameController> ();
		_push.SetActive (false);
		RefreshPurchase ();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void RefreshPurchase()
	{	
		_avaliable = 0;
		// If "totalScore" is missing, the last value read is kept, which is 0 at first.
		if (PlayerPrefs.HasKey ("totalScore")) {
			_totalScore = PlayerPrefs.GetInt ("totalScore");
		}

		for (int i = 0; i < price.Length; i++)
		{
			// Keys are 1-based, so price[0] matches "level1"; a level counts as unbought when its
			// key is missing or 0.
			if (PlayerPrefs.HasKey("level"+(i+1)+"") == false || (PlayerPrefs.HasKey("level"+(i+1)+"") == true && PlayerPrefs.GetInt("level"+(i+1)+"") == 0))
			{
				// Example: prices {100, 500, 900} with a score of 600 and nothing bought give a
				// badge of 2.
				if (_totalScore >= price[i])
				{				
					_avaliable += 1;
				}
			}
		}

		if (_avaliable >= 1) {
			_push.SetActive (true);
			_push.GetComponentInChildren<Text>().text = "" + _avaliable + "";
		} else {
			_push.SetActive (false);
		}
	}

}
