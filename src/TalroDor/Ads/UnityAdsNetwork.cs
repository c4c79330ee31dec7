using System;
using UnityEngine;
using UnityEngine.Advertisements;

namespace TalroDor.Ads
{
	/// <summary>
	/// Unity Ads: video interstitials and rewarded videos, each on its placement. Unity Ads caches
	/// its placements itself, so the cache calls have nothing to do.
	/// </summary>
	public class UnityAdsNetwork : AdBase, IVideoAds, IRewardedVideo
	{
		const string videoPlacement = "video";

		const string rewardedVideoPlacement = "rewardedVideo";

		public void Init ()
		{
			Advertisement.Initialize (adIds.unityAdsGameId);
		}

		public string Name ()
		{
			return "UnityAds";
		}

		public bool IsReadyVideoAds ()
		{
			return Advertisement.IsReady (videoPlacement);
		}

		public void CacheVideoAds ()
		{
		}

		public void ShowVideoAds ()
		{
			NotifyVideoInterstitialOpened ();
			Advertisement.Show (videoPlacement, new ShowOptions { resultCallback = result => NotifyVideoInterstitialClosed () });
		}

		public void NotifyVideoInterstitialOpened ()
		{
			Debug.Log (Name () + " video interstitial opened");
		}

		public void NotifyVideoInterstitialClosed ()
		{
			Debug.Log (Name () + " video interstitial closed");
			AdsManager.NotifyVideoInterstitialClosed ();
		}

		public bool IsReadyRewardedVideo ()
		{
			return Advertisement.IsReady (rewardedVideoPlacement);
		}

		public void CacheRewardedVideo ()
		{
		}

		// Only a video watched to the end reports success.
		public void ShowRewardedVideo (Action<bool> success)
		{
			Advertisement.Show (rewardedVideoPlacement, new ShowOptions { resultCallback = result => success (result == ShowResult.Finished) });
		}
	}
}
