using UnityEngine;

#if UNITY_ANDROID 
public class PurchaseIABGame : MonoBehaviour {

	public const string sku_no_ads = "no_ads";

	public string GoogleApi = "YOUR_GOOGLE_PLAY_LICENSE_PUBLIC_KEY";
}
#endif
