// Stand-in for Unity Ads' UnityEngine.Advertisements.Advertisement: prints that an ad was shown and answers its callback.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		// The answer the next Show gives its callback. Only tests set it; it goes back to Skipped after each Show,
		// so no run earns a reward unless a test asked for it right before.
		public static ShowResult nextResult = ShowResult.Skipped;

		public static bool isSupported { get { return true; } }
		public static bool isInitialized { get; private set; }

		public static void Initialize(string appId, bool testMode)
		{
			isInitialized = true;
			Debug.Log("ads: unity ads initialized, game id " + appId + (testMode ? ", test mode" : ""));
		}

		public static void Show(string zoneId, ShowOptions options)
		{
			ShowResult result = nextResult;
			nextResult = ShowResult.Skipped;
			Debug.Log("ads: unity ad shown (zone " + (zoneId ?? "default") + "): " + result.ToString());
			if (options != null && options.resultCallback != null) options.resultCallback(result);
		}
	}
}
