// Stand-in for Google Mobile Ads' GoogleMobileAds.Api.AdRequest: an empty request made by its Builder.
namespace GoogleMobileAds.Api
{
	public class AdRequest
	{
		AdRequest() { }

		public class Builder
		{
			public AdRequest Build() { return new AdRequest(); }
		}
	}
}
