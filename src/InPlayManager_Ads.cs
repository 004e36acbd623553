using UnityEngine;
using GoogleMobileAds.Api;

// InPlayManager 의 전면 광고
public partial class InPlayManager
{
	public void View_intro_inter_ad()
	{
	}

	public void View_inter_ad()
	{
	}
}
