// Stand-in for Google Mobile Ads' GoogleMobileAds.Api.InterstitialAd: prints that the ad was loaded or shown.
using UnityEngine;

namespace GoogleMobileAds.Api
{
	public class InterstitialAd
	{
		readonly string adUnitId;
		bool loaded;

		public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

		public void LoadAd(AdRequest request)
		{
			loaded = true;
			Debug.Log("ads: interstitial " + adUnitId + " loaded");
		}

		public bool IsLoaded() { return loaded; }

		// An interstitial shows once per load.
		public void Show()
		{
			if (!loaded)
			{
				Debug.Log("ads: interstitial " + adUnitId + " not loaded yet");
				return;
			}
			loaded = false;
			Debug.Log("ads: interstitial " + adUnitId + " shown");
		}
	}
}
