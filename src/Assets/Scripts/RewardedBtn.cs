/*
 * A button for Appodeal rewarded videos. Start registers it as the callback listener, and Update
 * hides it once the game manager reports play. A finished video adds 500 to
 * GameController.totalScore, saves it, logs an analytics event and refreshes the vehicle badge.
 */
using UnityEngine;
using UnityEngine.UI;

using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity.Common {
	public class RewardedBtn : MonoBehaviour, IRewardedVideoAdListener {
		GoogleAnalyticsV3 GA;
		public GameObject _txt_rewarded;
		IGameManager _gController;
		// Use this for initialization
		void Start () {
			GA = FindObjectOfType<GoogleAnalyticsV3> ();
			_gController = FindObjectOfType<IGameManager> ();
			Appodeal.setRewardedVideoCallbacks(this);
		}

		void Update () {
			if (_gController.play == true) {
				gameObject.SetActive (false);
			}

		}

		public void ShowTxtRewarded(bool _on)
		{
			_txt_rewarded.SetActive (_on);
		}


		public void ShowRewarded_video()
		{
			// Nothing is shown when no video is loaded.
			if (Appodeal.isLoaded (Appodeal.REWARDED_VIDEO)) {
				Appodeal.show (Appodeal.REWARDED_VIDEO);
			}
			Debug.Log("Ads");
		}

		public void onRewardedVideoLoaded()
		{
		}

		public void onRewardedVideoFailedToLoad()
		{
		}
  
		public void onRewardedVideoShown()
		{
		}

		public void onRewardedVideoFinished(int amount, string name)
		{
			// Example: 1200 points become 1700, and that total is saved under "totalScore".
			FindObjectOfType<GameController> ().totalScore += 500;
			PlayerPrefs.SetInt ("totalScore", FindObjectOfType<GameController> ().totalScore);
			GA.LogEvent ("Ads", "Rewarded video", "Показана реклама за вознаграждение", 0);
			FindObjectOfType<PushVehicle> ().RefreshPurchase ();
		}
		public void onRewardedVideoClosed(bool _bool)
		{
			// Closing the video shows the rewarded text object again.
			_txt_rewarded.SetActive (true);
		}



	}
}
