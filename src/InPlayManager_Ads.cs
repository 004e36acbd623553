using UnityEngine;
using GoogleMobileAds.Api;

// InPlayManager 의 전면 광고 (경기 시작, 경기 종료 / 슛더비 결과)
public partial class InPlayManager
{
	public string interstitialAdUnitId = "ca-app-pub-interstitial";
	public string introInterstitialAdUnitId = "ca-app-pub-intro-interstitial";

	public void View_intro_inter_ad()
	{
		intro_interstitial = Show_Interstitial(intro_interstitial, introInterstitialAdUnitId);
	}

	public void View_inter_ad()
	{
		interstitial = Show_Interstitial(interstitial, interstitialAdUnitId);
	}

	InterstitialAd Show_Interstitial(InterstitialAd ad, string adUnitId)
	{
		if(ad == null) {
			ad = new InterstitialAd(adUnitId);
			ad.LoadAd(new AdRequest.Builder().Build());
		}
		if(ad.IsLoaded()) {
			ad.Show();
		}
		// 다음에 보여줄 광고를 미리 불러온다
		ad.LoadAd(new AdRequest.Builder().Build());
		return ad;
	}
}
