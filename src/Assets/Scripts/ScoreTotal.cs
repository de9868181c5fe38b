/*
 * Shows GameController's total or current score, chosen by isCurrentScore, in groups of three
 * digits.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreTotal : MonoBehaviour {
	GameController _gController;
	int _totalScore;
	int _currentScore;
	Text _txt;
	string score_space;
	int _scoreLenght2;
	int _scoreLenght1;
	public bool isCurrentScore;
	// Use this for initialization
	void Start () {
		_gController = FindObjectOfType<GameController> ();
		_txt = GetComponent<Text> ();
	}

	// Update is called once per frame
	void Update () {		
		_totalScore = _gController.totalScore;
		_currentScore = _gController.currentScore;

		if (isCurrentScore == false) {
			score_space = "" + _totalScore + "";
		}
		if (isCurrentScore == true) {
			score_space = "" + _currentScore + "";
		}


		_scoreLenght1 = score_space.Length;
		// _scoreLenght2 is not assigned in this class, so it stays 0 and any non-empty score is
		// grouped.
		if (_scoreLenght1 > _scoreLenght2) {
			score_space = SpaceString (score_space);
		}
		_txt.text = "" + score_space + "";
	}
	public string SpaceString(string s) {
		// Inserts a space every three digits from the right. For example, "1234567" gets spaces at
		// index 4 and then 1, giving "1 234 567"; "123" is left unchanged.
		for (int i = s.Length - 3; i >= 0; i -= 3) {
			if (i != 0) {
				s = s.Insert(i, " ");

			}
		}
		return s;
	}
}
