/*
 * Video ad contract covering readiness, caching, showing and open and close notices.
 */
namespace TalroDor.Ads
{
	public interface IVideoAds : IIBase
	{
		bool IsReadyVideoAds();
		void CacheVideoAds();
		void ShowVideoAds();

		void NotifyVideoInterstitialOpened();
		void NotifyVideoInterstitialClosed();
	}
}
