/*
 * Drives the game through its text console to check the interface: the settings panel and audio
 * mixer, texts in the system language, tutorial banners, and what Escape and the other keys do in
 * each state. Each test boots with Start, sends click, wait and key commands through Do, and reads
 * back element texts, command output or the HUD listing from GameConsole.Show. Each test ends with
 * NoExceptions. GoToCheckpoint2 is shared by two tests and needs a run that is already in
 * gameplay.
 */
using System.Globalization;
using System.IO;
using Xunit;

public class InterfaceTests : GameTest
{
	// The first stage's end, played: with one block left, a spin reaches checkpoint 2.
	void GoToCheckpoint2 ()
	{
		// A remaining distance of 1 makes the next spin's walk end the stage. The waits give the
		// walk and the scene change time to finish before the continue button can be clicked.
		MVCApplication.instance.model.WorldModel.distanceUntilNextCheckpoint = 1;
		Do ("click SpinButton", "wait 12", "click TapToContinueButton", "wait 6");
	}

	[Fact]
	public void SettingsShowLabelsMuteAndUnmuteAndClose ()
	{
		Start ();
		Do ("click StartButton", "click SettingsButton");
		Assert.Equal ("Settings", Text ("SettingsTitle"));
		Assert.Equal ("Sound effects", Text ("SfxLabel"));
		// Muting sets musicVol to -80 and unmuting sets it back to 0. Clicking twice also checks
		// that the toggle and its label flip back instead of staying off.
		Assert.Contains ("* mixer musicVol = -80", Do ("click MusicToggle"));
		Assert.Equal ("music off", Text ("MusicToggle"));
		Assert.Contains ("* mixer musicVol = 0", Do ("click MusicToggle"));
		Assert.Equal ("music on", Text ("MusicToggle"));
		Assert.Contains ("* mixer sfxVol = -80", Do ("click SfxToggle"));
		Assert.Equal ("sound effects off", Text ("SfxToggle"));
		Do ("click SettingsBackButton");
		Assert.Null (Text ("SettingsTitle"));
		NoExceptions ();
	}

	[Fact]
	public void TextsFollowTheSystemLanguage ()
	{
		CultureInfo before = CultureInfo.CurrentUICulture;
		try {
			// Each row holds a culture name, the expected loading text and the expected stage
			// title. de-DE is expected to show the English texts.
			foreach (string[] c in new[] { new[] { "es-MX", "Cargando...", "1 / Bosque Verde" }, new[] { "pt-PT", "Carregando...", "1 / Floresta Verde" }, new[] { "de-DE", "Loading...", "1 / Green Woods" } }) {
				CultureInfo.CurrentUICulture = new CultureInfo (c [0]);
				// The save folder is wiped before each boot, so every culture starts a first run
				// on stage 1 instead of resuming the game left by the previous culture.
				if (Directory.Exists (SaveDir))
					Directory.Delete (SaveDir, true);
				Log += GameConsole.Start (SaveDir, true, "Loading", false, TextWriter.Null, GameConsole.FrameTime);
				Assert.Equal (c [1], Text ("LoadingText"));
				Do ("wait 2", "click StartButton");
				Assert.Equal (c [2], Text ("LevelTitle"));
			}
		} finally {
			// The culture is restored even when an assertion fails, so later tests run in the
			// culture they started with.
			CultureInfo.CurrentUICulture = before;
		}
		NoExceptions ();
	}

	[Fact]
	public void TutorialBannersShowAtTheirSpotsAndTheRoomTutorialHoldsTheGuardians ()
	{
		Start (tutorial: true, seed: 1);
		Do ("click StartButton", "wait 3");
		Assert.Equal ("tutorial en-US 0", Text ("TutorialImage"));
		Do ("key A", "click SpinButton", "wait 11");
		Assert.Equal ("tutorial en-US 1", Text ("TutorialImage"));
		Do ("key Escape");
		Assert.Null (Text ("TutorialImage"));
		Assert.Contains ("SpinButton", GameConsole.Show ());

		GoToCheckpoint2 ();
		Assert.Equal ("tutorial en-US 5", Text ("TutorialImage"));
		// While the checkpoint banner is up, the guardian arrival does not play. It starts only
		// once Escape closes the banner.
		Assert.DoesNotContain ("CheckpointGuardianArrive", Do ("wait 3"));
		Assert.Contains ("* anim YellowGuardian1: Checkpoint", Do ("key Escape"));
		Assert.Null (Text ("TutorialImage"));
		NoExceptions ();
	}

	[Fact]
	public void WithTheTutorialOffTheWheelDoesNotWaitAtTutorialSpots ()
	{
		Start (seed: 1);
		Do ("click StartButton", "click SpinButton", "wait 11");
		Assert.Null (Text ("TutorialImage"));
		Assert.Contains ("SpinButton", GameConsole.Show ());
		NoExceptions ();
	}

	[Fact]
	public void KeysCloseWhatIsOpenSendTheAppBackRemoveGuardiansAndReplayTheJackpot ()
	{
		Start (seed: 1);
		Do ("click StartButton", "click SettingsButton");
		// The first Escape only closes the open settings panel. A second Escape, with nothing
		// open, sends the app to the background through the Android activity.
		Assert.DoesNotContain ("moveTaskToBack", Do ("key Escape"));
		Assert.Null (Text ("SettingsTitle"));
		Assert.Contains ("* android com.unity3d.player.UnityPlayer.currentActivity.moveTaskToBack(True)", Do ("key Escape"));

		GoToCheckpoint2 ();
		Do ("key Escape", "click YellowGuardianButton");
		Assert.NotNull (Text ("GuardiansTitle"));
		// Key A closes the guardians panel without leaving the app. Key O replays the jackpot
		// particles, and key T, once the battle is under way, makes the yellow guardian disappear.
		Assert.DoesNotContain ("moveTaskToBack", Do ("key A"));
		Assert.Null (Text ("GuardiansTitle"));
		Assert.Contains ("* particles JackpotParticles: play", Do ("key O"));

		Do ("click ReadyButton", "wait 3");
		Assert.Contains ("* anim YellowGuardian: Disappear", Do ("key T"));
		NoExceptions ();
	}

	[Fact]
	public void TheBackKeyClosesAnOpenWalletInGameplayAndKeepsTheApp ()
	{
		Start (seed: 1);
		Do ("click StartButton", "click WalletButton");
		Assert.NotNull (Text ("WalletTitle"));
		Assert.DoesNotContain ("moveTaskToBack", Do ("key Escape", "wait 3"));
		Assert.Null (Text ("WalletTitle"));
		Assert.Contains ("SpinButton, WalletButton", GameConsole.Show ());
		// Mid-spin the shops stay off.
		Do ("click SpinButton", "wait 0.5", "key Escape");
		Assert.DoesNotContain ("WalletButton", GameConsole.Show ());
		NoExceptions ();
	}
}
