// Stand-in for the Chartboost SDK (namespace ChartboostSDK; its enums are in src/ChartboostSDK):
// only the calls the game makes. Not a network: every ad is cached and ready, and showing one logs
// it and completes at once, raising the SDK's events as the real one does when an ad closes.
using System;

namespace ChartboostSDK
{
	public class CBLocation
	{
		public static readonly CBLocation Default = new CBLocation ("Default");
		public static readonly CBLocation Startup = new CBLocation ("Startup");

		readonly string name;

		CBLocation (string name)
		{
			this.name = name;
		}

		public override string ToString ()
		{
			return name;
		}
	}

	public static class Chartboost
	{
		public static event Action<CBLocation> didDismissInterstitial;
		public static event Action<CBLocation, int> didCompleteRewardedVideo;
		public static event Action<CBLocation> didDismissRewardedVideo;

		public static void CreateWithAppId (string appId, string appSignature)
		{
			UnityEngine.Debug.Log ("Chartboost: started with app id " + appId);
		}

		public static void cacheInterstitial (CBLocation location)
		{
			UnityEngine.Debug.Log ("Chartboost: interstitial cached at " + location);
		}

		public static bool hasInterstitial (CBLocation location)
		{
			return true;
		}

		public static void showInterstitial (CBLocation location)
		{
			UnityEngine.EngineHost.Emit ("Ad: Chartboost interstitial shown at " + location);
			UnityEngine.Debug.Log ("Chartboost: didDismissInterstitial " + location);
			if (didDismissInterstitial != null)
				didDismissInterstitial (location);
		}

		public static void cacheRewardedVideo (CBLocation location)
		{
			UnityEngine.Debug.Log ("Chartboost: rewarded video cached at " + location);
		}

		public static bool hasRewardedVideo (CBLocation location)
		{
			return true;
		}

		public static void showRewardedVideo (CBLocation location)
		{
			UnityEngine.EngineHost.Emit ("Ad: Chartboost rewarded video shown at " + location);
			UnityEngine.Debug.Log ("Chartboost: didCompleteRewardedVideo " + location);
			if (didCompleteRewardedVideo != null)
				didCompleteRewardedVideo (location, 0);
			UnityEngine.Debug.Log ("Chartboost: didDismissRewardedVideo " + location);
			if (didDismissRewardedVideo != null)
				didDismissRewardedVideo (location);
		}
	}
}
