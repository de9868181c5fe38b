// Stand-ins for the game's plug-ins, which can't be had here: Google Analytics (GoogleAnalyticsV3),
// Appodeal's rewarded video (AppodealAds.Unity), Google Mobile Ads' interstitial and banner (GoogleMobileAds.Api)
// and Unity's Grayscale image effect (UnityStandardAssets.ImageEffects). No network, no ads: they print what they do.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour {
	public void StartSession () { Debug.Log ("Analytics: session started"); }
	public void LogScreen (string title) { Debug.Log ("Analytics: screen " + title); }
	public void LogEvent (string category, string action, string label, long value) {
		Debug.Log ("Analytics: event " + category + " / " + action + " / " + label + " / " + value);
	}
}

namespace AppodealAds.Unity.Common {
	public interface IRewardedVideoAdListener {
		void onRewardedVideoLoaded ();
		void onRewardedVideoFailedToLoad ();
		void onRewardedVideoShown ();
		void onRewardedVideoFinished (int amount, string name);
		void onRewardedVideoClosed (bool finished);
	}
}

namespace AppodealAds.Unity.Api {
	using AppodealAds.Unity.Common;

	// a video is loaded once a listener is set; show plays it at once
	public class Appodeal {
		public const int REWARDED_VIDEO = 128;
		static IRewardedVideoAdListener listener;
		public static void setRewardedVideoCallbacks (IRewardedVideoAdListener l) { listener = l; }
		public static bool isLoaded (int type) { return listener as Object != null; }
		public static void show (int type) {
			Debug.Log ("Rewarded video shown");
			listener.onRewardedVideoShown ();
			listener.onRewardedVideoFinished (500, "coins");
			listener.onRewardedVideoClosed (true);
		}
	}
}

namespace GoogleMobileAds.Api {

	// an interstitial is loaded by the frame after LoadAd
	public class InterstitialAd {
		string unitId;
		int loadedAt = int.MaxValue;
		public InterstitialAd (string unitId) { this.unitId = unitId; }
		public void LoadAd (AdRequest request) {
			Debug.Log ("Interstitial requested: " + unitId);
			loadedAt = Time.frameCount + 1;
		}
		public bool IsLoaded () { return Time.frameCount >= loadedAt; }
		public void Show () {
			Debug.Log ("Interstitial shown: " + unitId);
			loadedAt = int.MaxValue;
		}
	}

	public class AdRequest {
		public class Builder {
			public Builder AddTestDevice (string deviceId) { return this; }
			public AdRequest Build () { return new AdRequest (); }
		}
	}

	public class AdSize {
		public static readonly AdSize SmartBanner = new AdSize ();
	}
	public enum AdPosition { Top }
	public class BannerView {
		/// <summary>
		/// Does nothing, so no banner appears.
		/// </summary>
		public BannerView (string unitId, AdSize size, AdPosition position) { }
		public void LoadAd (AdRequest request) { }
	}
}

namespace UnityStandardAssets.ImageEffects {
	/// <summary>
	/// Only the field is kept and nothing is drawn, unlike Unity's Grayscale, which greys the
	/// camera image.
	/// </summary>
	public class Grayscale : MonoBehaviour {
		public float rampOffset;
	}
}
