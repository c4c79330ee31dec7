/*
 * Test button that reloads the active scene asynchronously and subscribes to the static
 * video-interstitial-closed event.
 */
using TalroDor.Ads;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ButtonReloadScene : ButtonBase
{

	void Start ()
	{
		SetText ("Reload Scene");
	}

	public override void OnClicked ()
	{
		SceneManager.LoadSceneAsync (SceneManager.GetActiveScene ().name, LoadSceneMode.Single);
		// Removing before adding keeps repeated clicks from stacking duplicate handlers on the
		// static event.
		AdsManager.OnVideoInterstitialClosed -= OnVideoInterstitialClosed;
		AdsManager.OnVideoInterstitialClosed += OnVideoInterstitialClosed;
	}

	void OnDestroy ()
	{
		// The static event outlives this object after the reload, so the handler is removed here.
		AdsManager.OnVideoInterstitialClosed -= OnVideoInterstitialClosed;
	}

	void OnVideoInterstitialClosed ()
	{
	}

}
