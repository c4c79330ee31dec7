/*
 * ChartboostNetwork wraps the static Chartboost SDK calls behind the interstitial and
 * rewarded-video interfaces. Init creates the SDK session with the ids from adIds, subscribes to
 * the dismiss and complete events, and caches one interstitial and one rewarded video; it must run
 * before any show, and OnDestroy removes the handlers it added. A show call parks the caller's
 * callback in a field until an SDK event fires it once and clears it, and each dismissal caches
 * the next ad.
 */
using System;
using ChartboostSDK;
using UnityEngine;

namespace TalroDor.Ads
{
	/// <summary>
	/// Chartboost: interstitials (the startup ones at their own location) and rewarded videos.
	/// </summary>
	public class ChartboostNetwork : AdBase, IInterstitial, IRewardedVideo
	{
		/// <summary>
		/// Only one interstitial callback is held at a time; showing again before a dismissal
		/// replaces it, so the earlier one never fires.
		/// </summary>
		Action<bool> interstitialCallback;

		Action<bool> rewardedVideoCallback;

		public void Init ()
		{
			Chartboost.CreateWithAppId (adIds.chartboostAppId, adIds.chartboostAppSignature);
			Chartboost.didDismissInterstitial += DidDismissInterstitial;
			Chartboost.didCompleteRewardedVideo += DidCompleteRewardedVideo;
			Chartboost.didDismissRewardedVideo += DidDismissRewardedVideo;
			CacheInterstitial ();
			CacheRewardedVideo ();
		}

		void OnDestroy ()
		{
			Chartboost.didDismissInterstitial -= DidDismissInterstitial;
			Chartboost.didCompleteRewardedVideo -= DidCompleteRewardedVideo;
			Chartboost.didDismissRewardedVideo -= DidDismissRewardedVideo;
		}

		public string Name ()
		{
			return "Chartboost";
		}

		public bool IsReadyInterstitial ()
		{
			return Chartboost.hasInterstitial (CBLocation.Default);
		}

		public bool IsReadyInterstitialStartup ()
		{
			return Chartboost.hasInterstitial (CBLocation.Startup);
		}

		public void CacheInterstitial ()
		{
			Chartboost.cacheInterstitial (CBLocation.Default);
		}

		public void CacheInterstitialStartup ()
		{
			Chartboost.cacheInterstitial (CBLocation.Startup);
		}

		public void ShowInterstitial (Action<bool> succes)
		{
			ShowInterstitialAt (CBLocation.Default, succes);
		}

		public void ShowInterstitialStartup (Action<bool> succes)
		{
			ShowInterstitialAt (CBLocation.Startup, succes);
		}

		void ShowInterstitialAt (CBLocation location, Action<bool> succes)
		{
			if (!Chartboost.hasInterstitial (location))
			{
				// When no ad is ready, the callback gets false at once, nothing is shown and no
				// caching is requested here.
				succes (false);
				return;
			}
			interstitialCallback = succes;
			NotifyInterstitialOpened ();
			Chartboost.showInterstitial (location);
		}

		void DidDismissInterstitial (CBLocation location)
		{
			NotifyInterstitialClosed ();
			// The callback is taken and cleared before it runs, so a callback that starts another
			// ad keeps its new callback.
			var callback = interstitialCallback;
			interstitialCallback = null;
			if (callback != null)
				callback (true);
			// The ad is cached again at the location just dismissed, so a dismissed startup ad
			// re-caches a startup ad.
			Chartboost.cacheInterstitial (location);
		}

		public void NotifyInterstitialOpened ()
		{
			Debug.Log (Name () + " interstitial opened");
		}

		public void NotifyInterstitialClosed ()
		{
			Debug.Log (Name () + " interstitial closed");
		}

		public bool IsReadyRewardedVideo ()
		{
			return Chartboost.hasRewardedVideo (CBLocation.Default);
		}

		public void CacheRewardedVideo ()
		{
			Chartboost.cacheRewardedVideo (CBLocation.Default);
		}

		public void ShowRewardedVideo (Action<bool> success)
		{
			rewardedVideoCallback = success;
			Chartboost.showRewardedVideo (CBLocation.Default);
		}

		// A completed video reports success; one dismissed before completing reports failure.
		void DidCompleteRewardedVideo (CBLocation location, int reward)
		{
			ReportRewardedVideo (true);
		}

		/// <summary>
		/// Completion clears the callback first, so a dismissal that follows a completed video
		/// finds null and reports nothing; only a dismissal with no completion reports false.
		/// </summary>
		void DidDismissRewardedVideo (CBLocation location)
		{
			ReportRewardedVideo (false);
			// The next rewarded video is cached only after a dismissal; completion alone does not
			// cache one.
			CacheRewardedVideo ();
		}

		void ReportRewardedVideo (bool success)
		{
			var callback = rewardedVideoCallback;
			rewardedVideoCallback = null;
			if (callback != null)
				callback (success);
		}
	}
}
