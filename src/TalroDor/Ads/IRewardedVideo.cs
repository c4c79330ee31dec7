/*
 * Rewarded video contract: check readiness, cache, then show with a success callback.
 */
using System;

namespace TalroDor.Ads
{
    public interface IRewardedVideo : IIBase
    {
		bool IsReadyRewardedVideo();
		void CacheRewardedVideo();
		void ShowRewardedVideo(Action<bool> success);
	}
}
