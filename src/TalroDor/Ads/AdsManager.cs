using System;
using System.Collections.Generic;
using UnityEngine;

namespace TalroDor.Ads
{
	/// <summary>
	/// The game's ads entry: one network per kind, chosen by the enums and reached through its
	/// interface. The network components are added to this object.
	/// </summary>
	public class AdsManager : MonoBehaviour
	{
		public static AdsManager instance;

		public static event Action OnVideoInterstitialClosed;

		public ADIDS adIds = new ADIDS ();

		public InterstitialNetwork interstitialNetwork;

		public VideoNetwork videoNetwork;

		public RewardedVideoNetwork rewardedVideoNetwork;

		IInterstitial interstitial;

		IVideoAds videoAds;

		IRewardedVideo rewardedVideo;

		void Awake ()
		{
			instance = this;

			if (interstitialNetwork == InterstitialNetwork.Chartboost)
				interstitial = Network<ChartboostNetwork> ();

			if (videoNetwork == VideoNetwork.UnityAds)
				videoAds = Network<UnityAdsNetwork> ();

			if (rewardedVideoNetwork == RewardedVideoNetwork.UnityAds)
				rewardedVideo = Network<UnityAdsNetwork> ();
			else if (rewardedVideoNetwork == RewardedVideoNetwork.Chartboost)
				rewardedVideo = Network<ChartboostNetwork> ();
		}

		void Start ()
		{
			// A network that serves two kinds is one component and is started once.
			foreach (IIBase network in new HashSet<IIBase> { interstitial, videoAds, rewardedVideo })
			{
				if (network != null)
					network.Init ();
			}
		}

		T Network<T> () where T : AdBase
		{
			T network = GetComponent<T> ();
			return network != null ? network : gameObject.AddComponent<T> ();
		}

		public static void NotifyVideoInterstitialClosed ()
		{
			if (OnVideoInterstitialClosed != null)
				OnVideoInterstitialClosed ();
		}

		// BannerNetwork names no network (only NULL), so the banner calls do nothing.
		public void ShowBanner ()
		{
		}

		public void HideBanner ()
		{
		}

		public void DestroyBanner ()
		{
		}

		public bool IsReadyInterstitial ()
		{
			return interstitial != null && interstitial.IsReadyInterstitial ();
		}

		public void ShowInterstitial ()
		{
			if (interstitial != null)
				interstitial.ShowInterstitial (success => Debug.Log ("interstitial shown: " + success));
		}

		public void ShowVideoAds ()
		{
			if (videoAds != null)
				videoAds.ShowVideoAds ();
		}

		public bool IsReadyRewardedVideo ()
		{
			return rewardedVideo != null && rewardedVideo.IsReadyRewardedVideo ();
		}

		public void ShowRewardedVideo (Action<bool> success)
		{
			if (rewardedVideo != null)
				rewardedVideo.ShowRewardedVideo (success);
		}
	}
}
