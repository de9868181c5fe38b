/*
 * Keeps scores and flags; Awake loads totalScore from PlayerPrefs, and each frame sets
 * Time.timeScale to 0 while _pause holds, else 1.
 */
using UnityEngine;

public class GameController : IGameManager {

	public int totalScore;
	public int currentScore;
	public bool onBlood;
	public bool _pause;

	void Awake () {
		totalScore = PlayerPrefs.GetInt ("totalScore");
	}

	// Update is called once per frame
	void Update () {
		Time.timeScale = _pause ? 0f : 1f;
	}

	public void ShowIntersitial()
	{
		Ads.Instance.ShowIntersitial ();
	}
}
