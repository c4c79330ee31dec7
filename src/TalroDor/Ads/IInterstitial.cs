/*
 * Interstitial ad contract in which the regular and startup slots each have ready, cache and show
 * calls, and show reports its outcome through a bool callback.
 */
using System;

namespace TalroDor.Ads
{
    public interface IInterstitial : IIBase
    {
		bool IsReadyInterstitial();
		bool IsReadyInterstitialStartup();

		void CacheInterstitial();
		void CacheInterstitialStartup();

		void ShowInterstitial(Action<bool> succes);
		void ShowInterstitialStartup(Action<bool> succes);

		void NotifyInterstitialOpened();
		void NotifyInterstitialClosed();
	}
}
