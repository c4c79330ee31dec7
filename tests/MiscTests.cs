/*
 * Covers parts outside the main screens: the ads demo scene's buttons, the two player-preference
 * stores, and pausing the per-frame delegates on MVCApplication.
 */
using System.Collections;
using UnityEngine;
using Xunit;

public class MiscTests : GameTest
{
	[Fact]
	public void AdsDemoButtonsReachTheAdsManager ()
	{
		// The reload button must bring AdsDemo back with its interstitial button still working.
		Assert.Contains ("* scene AdsDemo", Start ("AdsDemo"));
		Assert.Equal ("Show Rewarded Video", Text ("ShowRewardedVideoButtonLabel"));
		Do ("click ShowBannerButton", "click HideBannerButton", "click DestroyBannerButton");
		Assert.Contains ("interstitial shown: True", Do ("click ShowInterstitialButton"));
		Assert.Contains ("UnityAds video interstitial closed", Do ("click ShowVideoInterstitialButton"));
		Assert.Contains ("rewarded video success ? ===> True", Do ("click ShowRewardedVideoButton"));
		Assert.Contains ("* scene AdsDemo", Do ("click ReloadSceneButton"));
		Assert.Contains ("interstitial shown: True", Do ("click ShowInterstitialButton"));
		NoExceptions ();
	}

	[Fact]
	public void StoredPreferenceIsReadBack ()
	{
		Start ();
		// The preferences savers as PersistencesInstantiator's saveAndLoad prefab holds them.
		GameObject saveAndLoad = new GameObject ("SaveAndLoad");
		saveAndLoad.AddComponent<SaveAndLoadPreferences> ();
		saveAndLoad.AddComponent<MVCPlayerPrefsManager> ();

		MVCPlayerPrefsManager.instance.SetPlayerPrefValue ("first");
		Assert.Equal ("first", MVCPlayerPrefsManager.instance.GetPlayerPrefValue ());
		SaveAndLoadPreferences.instance.SetPlayerPrefValue ("second");
		Assert.Equal ("second", SaveAndLoadPreferences.instance.GetPlayerPrefValue ());
	}

	[Fact]
	public void PauseStopsThePerFrameDelegatesUntilToggledBack ()
	{
		Start ();
		Do ("click StartButton");
		MVCApplication app = MVCApplication.instance;
		int updates = 0, fixedUpdates = 0;
		bool waited = false;
		app.mvcUpdate += () => updates++;
		app.mvcFixedUpdate += () => fixedUpdates++;

		// Pause works as a toggle. The first call sets Paused and the second call returns to
		// Gameplay.
		app.Pause ();
		Assert.Equal (GameStates.Paused, app.gameState);
		// The coroutine waits on ForPausedLength. It must not finish during the paused second, and
		// it must finish within a second after play resumes, while both delegates fire again.
		app.StartCoroutine (WaitPause (app, () => waited = true));
		Do ("wait 1");
		// Neither delegate may run even once while the game is paused.
		Assert.Equal (0, updates + fixedUpdates);
		Assert.False (waited);

		app.Pause ();
		Assert.Equal (GameStates.Gameplay, app.gameState);
		Do ("wait 1");
		Assert.True (updates > 0 && fixedUpdates > 0 && waited);
		NoExceptions ();
	}

	static IEnumerator WaitPause (MVCApplication app, System.Action done)
	{
		yield return app.ForPausedLength ();
		done ();
	}
}
