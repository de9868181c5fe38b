/*
 * Keeps one persistent Ads component that owns an AdMob interstitial. Instance finds or creates
 * it, Awake keeps the first copy across scene loads and destroys later ones, and Start requests
 * the first ad. FixedUpdate counts time without touches and, after 15 idle seconds in scene 2,
 * asks GameController to show an interstitial. Each show call loads a replacement ad, whether or
 * not one was shown.
 */
using UnityEngine;

using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;
using GoogleMobileAds.Api;

public class Ads : MonoBehaviour {

	public int _count;

	private static Ads instance;

	public float timeSleep;
	public bool CountAdsTime;
	private GoogleAnalyticsV3 GA;

	public bool consentValue;



	InterstitialAd interstitial;
	private string interUnitID = "YOUR_ADMOB_INTERSTITIAL_UNIT_ID";

	/// <summary>
	/// Reuses the cached instance, otherwise searches the scene, and only as a last resort creates
	/// a new "Ads" GameObject with this component.
	/// </summary>
	public static Ads Instance
	{		
		get 
		{
			if (instance == null)
			{
				instance = FindObjectOfType(typeof(Ads)) as Ads;
			}
			if (instance == null)
			{
				instance = new GameObject("Ads").AddComponent(typeof(Ads)) as Ads;
				Debug.Log("Could not locate an Ads object. Ads was generated automatically.");
			}
			return instance;
		}
		private set
		{
		}
	}




	void Start()
	{
		RequestInterstitial ();
	}

	void FixedUpdate()
	{		
		// Idle time grows by the fixed step; with a 0.02 s step, 750 untouched steps pass 15 s.
		timeSleep += Time.fixedDeltaTime;
		foreach (var touch in Input.touches)
		{
			// Any touch that is down during this step resets the idle counter; ended or cancelled
			// touches do not.
			if (touch.phase == TouchPhase.Stationary || touch.phase == TouchPhase.Began || touch.phase == TouchPhase.Moved)
			{
				timeSleep = 0f;
			}
		}
		if (timeSleep > 15f) {			
			CountAdsTime = false;
			// The timer is reset here, so the next idle prompt needs another full 15 s.
			timeSleep = 0f;
			if (Application.loadedLevel == 2) {
				FindObjectOfType<GameController> ().ShowIntersitial ();
			}
		}
	}

	void Awake()
	{
		// The count below includes this copy, so finding a second Ads destroys this one.
		DontDestroyOnLoad(this);
		if (FindObjectsOfType(GetType()).Length > 1) {
			Destroy(gameObject);
		}
	}		



	public void ShowIntersitial()
	{
		// When no ad has loaded nothing is shown, but a new request still starts so a later call
		// can succeed.
		if (this.interstitial.IsLoaded()) {
			this.interstitial.Show();
			RequestInterstitial (); 
		} else {
			MonoBehaviour.print("Interstitial is not ready yet.");
			RequestInterstitial (); 
		}
	}


	private void showBannerAd()
	{
		// Create a 320x50 banner at the top of the screen.
		string adUnitId = "ca-app-pub-3940256099942544/6300978111";
		AdRequest request = new AdRequest.Builder()
			.AddTestDevice("SIMULATOR")          // My test device.
			.AddTestDevice ("YOUR_TEST_DEVICE_ID")
			.Build ();
		// Load the banner with the request.
		BannerView bannerView = new BannerView (adUnitId, AdSize.SmartBanner, AdPosition.Top);
		bannerView.LoadAd (request);
	}

	public void SetAdmobGoogle()
	{		
		RequestInterstitial (); 
	}

	public void RequestInterstitial()
	{
		// Replaces the previous InterstitialAd reference with a fresh one and starts loading it at
		// once.
		this.interstitial = new InterstitialAd("YOUR_ADMOB_INTERSTITIAL_UNIT_ID_2");
		this.interstitial.LoadAd(createAdRequest());
	}
	private AdRequest createAdRequest() {
		// A plain request with no targeting or test devices.
		return new AdRequest.Builder()
			.Build();
	}
	public void ShowInterstitial()
	{
		if (this.interstitial.IsLoaded()) {
			this.interstitial.Show();
			RequestInterstitial (); 
		} else {
			MonoBehaviour.print("Interstitial is not ready yet.");
			RequestInterstitial (); 
		}
	}



}
