// The ads demo scene: the buttons of src/button*.cs (each adds its own click listener) and the
// AdsManager they reach.
using TalroDor.Ads;
using UnityEngine;

static class AdsDemoScene
{
	public static void Setup ()
	{
		AdsManager ads = Kit.Add<AdsManager> ("AdsManager");
		ads.interstitialNetwork = InterstitialNetwork.Chartboost;
		ads.videoNetwork = VideoNetwork.UnityAds;
		ads.rewardedVideoNetwork = RewardedVideoNetwork.UnityAds;

		Canvas canvas = Kit.Canvas ("AdsDemoCanvas");
		DemoButton<ButtonShowBanner> ("ShowBannerButton", canvas);
		DemoButton<ButtonHideBanner> ("HideBannerButton", canvas);
		DemoButton<ButtonDestroyBanner> ("DestroyBannerButton", canvas);
		DemoButton<ButtonShowInterstitial> ("ShowInterstitialButton", canvas);
		DemoButton<ButtonShowVideoIntertitial> ("ShowVideoInterstitialButton", canvas);
		DemoButton<ButtonShowRewardedVideo> ("ShowRewardedVideoButton", canvas);
		DemoButton<ButtonReloadScene> ("ReloadSceneButton", canvas);
	}

	static void DemoButton<T> (string name, Canvas canvas) where T : ButtonBase
	{
		// No listener here: ButtonBase adds OnClicked when enabled; the label is set in its Start.
		Kit.Button (name, canvas.transform, null, "");
		canvas.transform.Find (name).gameObject.AddComponent<T> ();
	}
}
