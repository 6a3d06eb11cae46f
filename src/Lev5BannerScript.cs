/*
 * Static helpers request a top smart banner and interstitial ads through Google Mobile Ads. Both
 * interstitial requests overwrite one shared field, so Show_Interstitial shows whichever was
 * requested last, and only once it reports loaded.
 */
using UnityEngine;
using GoogleMobileAds.Api;

public class Lev5BannerScript : MonoBehaviour {
	
	static private InterstitialAd interstitial;
	
	
	public static void Request_Banner () {
		
		
		string adUnitId = "YOUR_BANNER_AD_UNIT_ID";
		
		BannerView bannerView = new BannerView(adUnitId, AdSize.SmartBanner, AdPosition.Top);
		AdRequest request = new AdRequest.Builder().Build();
		bannerView.LoadAd(request);
	}
	
	public static void Request_Interstitial (){
		
		string adUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";
		
		interstitial = new InterstitialAd(adUnitId);
		AdRequest request = new AdRequest.Builder().Build();
		
		interstitial.LoadAd(request);
		
		// Load failures are only logged, and nothing retries the request.
		interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;
	}
	
	
	public static void Request_Interstitial_TimeAttack(){
		
		string adUnitId = "YOUR_TIMEATTACK_INTERSTITIAL_AD_UNIT_ID";
		
		interstitial = new InterstitialAd(adUnitId);
		AdRequest request = new AdRequest.Builder().Build();
		
		interstitial.LoadAd(request);
		
		interstitial.OnAdFailedToLoad += HandleOnAdFailedToLoad;
	}
	
	
	public static void Show_Interstitial(){
		// One of the request methods must run first, since the field stays null until then.
		if (interstitial.IsLoaded()) {
			interstitial.Show();
		}
	}
	
	private static void HandleOnAdFailedToLoad(object sender, System.EventArgs args)
	    {
		Debug.Log("HandleOnAdFailedToLoad");
	}
}
