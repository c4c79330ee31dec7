// Job 14 (issue 14): a run quit in gameplay or at the checkpoint starts again where it was; and the
// rules beneath it (each save file's round trip, the spin refill schedule, the notification ids).
using System;
using System.Collections.Generic;
using Xunit;

public class SaveTests : GameTest
{
	static MVCApplication App { get { return MVCApplication.instance; } }

	// What a resume in gameplay must bring back: as shown, and as the world and the wheel hold it.
	static string Gameplay ()
	{
		WorldModel world = App.model.WorldModel;
		RouletteModel wheel = App.model.rouletteModel;
		// The battle markers line is found in the HUD listing by its prefix. Array.Find returns
		// null when no line matches, and string.Join then leaves that slot empty.
		string markers = Array.Find (GameConsole.Show ().Split ('\n'), line => line.StartsWith ("battle markers"));
		// Joins the visible HUD values with the world's remaining distance, its battle positions
		// and the wheel's queued refill dates, so one string comparison checks all of them.
		return string.Join (" | ", Text ("CheckpointNumber"), Text ("ProgressSlider"), markers, Text ("JackpotValue"), Text ("WalletValue"),
			Text ("SpinsLeftText"), Text ("Gold1Value"), Text ("Gold5Value"), Text ("YellowAmmoBar"), world.distanceUntilNextCheckpoint,
			string.Join (",", world.checkPointBattlePositions), string.Join (",", wheel.RouletteFutureSpins));
	}

	[Fact]
	public void AQuitRunResumesItsStageDistanceBattleSpotsMoneyGuardiansAndSpins ()
	{
		Start (seed: 1);
		// Storing checkpoint 2 in the base preferences before StartButton starts the run on stage
		// 2, where the added 500 stardust pays for the yellow guardian.
		PlayerPrefsManager.StoreIntInMemory (WorldModelSave.currentCheckpoint.ToString (), 2, Files.BasePlayerPref);
		Do ("click StartButton");
		App.model.PlayerModel.playerWallet.AddFunds (CurrencyType.Junk, 500);
		Do ("click YellowGuardianButton", "click Guardian1", "click GuardiansBackButton", "wait 3");
		// With one shot left the guardian is gone after the battle, and stays gone.
		App.model.GuardiansModel.yellowGuardian.ammo = 1;
		for (int i = 0; i < 5; i++)
			Do ("click SpinButton", "wait 5");
		// The shot uses the guardian's last round. One more spin then moves the run on, so the
		// state is taken mid-stage, at 6 of 15.
		Do ("wait 6", "click ShootButton 100", "wait 8", "click SpinButton", "wait 5");
		string before = Gameplay ();
		Assert.Contains ("6/15 | battle markers: 1", before);

		// A second Start reuses the same save folder, which acts as a quit and relaunch. The
		// resumed HUD and models must match the string taken before.
		Start ();
		Do ("click StartButton", "wait 5");
		Assert.Equal (before, Gameplay ());
		Assert.Null (App.model.GuardiansModel.GetActiveGuardianByColor (GuardiansColors.yellow));
		NoExceptions ();
	}

	[Fact]
	public void ARunQuitAtTheCheckpointReopensThereWithItsGuardiansWalletAndNextStage ()
	{
		Start (seed: 3);
		Do ("click StartButton");
		App.model.WorldModel.distanceUntilNextCheckpoint = 1;
		Do ("click SpinButton", "wait 12", "click TapToContinueButton", "wait 8");
		App.model.PlayerModel.playerWallet.GetCurrencyByEnum (CurrencyType.Fruit).SetFunds (700);
		App.model.GuardiansModel.yellowGuardian.ammo = 7;
		App.model.GuardiansModel.blueGuardian.progression.CurrentLevel = 2;
		Do ("click YellowUpgradeButton", "click YellowUpgradeButton", "click YellowUpgradeButton", "wait 3");
		float jackpot = App.model.InGameplayModel.piggyBank;
		int spins = App.model.rouletteModel.spinsLeft;

		// The expected 550 after setting 700 means the three upgrade clicks spent 150 between
		// them. The later 50 means the summon at the checkpoint took 500.
		Assert.Contains ("* scene CheckPoint", Start ());
		Assert.Equal ("550", Text ("WalletValue"));
		Assert.Equal ("5", Text ("YellowAttack"));
		Assert.Equal ("8", Text ("BlueAttack"));
		Assert.Contains ("YellowAmmoBar: 7/10", GameConsole.Show ());
		// The guardian's ammo refilled here, and what it cost, stay when the next stage opens.
		Do ("key Escape", "click YellowGuardianButton", "click Guardian1", "key Escape", "click ReadyButton", "wait 1.5");
		Assert.Equal ("2 / Misty Swamp", Text ("LevelTitle"));
		Assert.Contains ("ProgressSlider: 0/15", GameConsole.Show ());
		Assert.Equal ("75", Text ("Gold1Value"));
		Assert.Equal ("10/10", Text ("YellowAmmoBar"));
		Assert.Equal ("50", Text ("WalletValue"));
		Assert.Equal (spins.ToString (), Text ("SpinsLeftText"));
		Assert.Equal (jackpot, App.model.InGameplayModel.piggyBank);
		Assert.Equal (1, App.model.GuardiansModel.yellowGuardian.progression.CurrentLevel);
		NoExceptions ();
	}

	[Fact]
	public void EachFileKeepsWhatWasSavedAndTheDefaultFileIsWrittenThrough ()
	{
		Start ();
		// Every Files value gets all four kinds of value under the same keys, so a mix-up between
		// files shows up as a wrong int or string.
		foreach (Files file in Enum.GetValues<Files> ()) {
			PlayerPrefsManager.StoreIntInMemory ("int", (int)file, file);
			PlayerPrefsManager.StoreFloatInMemory ("float", 0.5f, file);
			PlayerPrefsManager.StoreBoolInMemory ("bool", true, file);
			PlayerPrefsManager.StoreStringInMemory ("string", file.ToString (), file);
		}
		PlayerPrefsManager.SaveAllInFiles ();
		// Three writes follow SaveAllInFiles: an in-memory int that is never saved, a StoreInt
		// with no file named, and a deleted tag. The second Start shows which of them lasted.
		PlayerPrefsManager.StoreIntInMemory ("unsaved", 1, Files.Player);
		PlayerPrefsManager.StoreInt ("spins", 3);
		PlayerPrefsManager.DeleteTag ("bool", Files.Model);

		Start ();
		foreach (Files file in Enum.GetValues<Files> ()) {
			Assert.Equal ((int)file, PlayerPrefsManager.GetIntInMemory ("int", file));
			Assert.Equal (0.5f, PlayerPrefsManager.GetFloatInMemory ("float", file));
			// Only the Model file lost its bool, so every other file still reads true.
			Assert.Equal (file != Files.Model, PlayerPrefsManager.GetBoolInMemory ("bool", file));
			Assert.Equal (file.ToString (), PlayerPrefsManager.GetStringInMemory ("string", file));
		}
		Assert.False (PlayerPrefsManager.Exists ("unsaved", Files.Player));
		// StoreInt without a file writes straight through, so its value survives the restart even
		// though it came after SaveAllInFiles.
		Assert.Equal (3, PlayerPrefsManager.GetIntInMemory ("spins"));
	}

	// Quits and starts again; returns the wheel of the resumed run.
	RouletteModel Resume ()
	{
		Start ();
		Do ("click StartButton");
		return App.model.rouletteModel;
	}

	[Fact]
	public void RefillsDueWhileClosedArePaidOnResumeAndRefillsAdsAndMoreSpinsAreSaved ()
	{
		Start ();
		Do ("click StartButton");
		App.model.rouletteModel.spinsLeft = 30;
		App.model.rouletteModel.startedTime = DateTime.Now;
		DateTime due = DateTime.Now.AddMinutes (-1), next = DateTime.Now.AddMinutes (19);
		// One refill date is already past and one is 19 minutes ahead. On resume the past date
		// pays five spins (30 to 35), and only the future date stays queued.
		RouletteSystem.SaveSpinsFuture (new List<DateTime> { due, next });

		RouletteModel wheel = Resume ();
		Assert.Equal (35, wheel.spinsLeft);
		Assert.Equal (next.ToString (), string.Join (",", wheel.RouletteFutureSpins));
		// A secondsPassed one short of secondsToFillSpin makes CheckNextSpinFill pay the queued
		// refill. With the ad's five spins, the next resume shows 45 and an empty schedule.
		wheel.secondsPassed = wheel.secondsToFillSpin - 1;
		RouletteSystem.CheckNextSpinFill ();
		App.InGamePlayNotify ("call.ad");

		wheel = Resume ();
		Assert.Equal (45, wheel.spinsLeft);
		Assert.Empty (wheel.RouletteFutureSpins);
		// MoreSpins adds five spins after its animation, giving 50, and the next resume must keep
		// that count.
		App.InGamePlayNotify ("MoreSpins.Result", wheel.rouletteReference.GetSliceByName ("MoreSpins"));
		Do ("wait 6");

		Assert.Equal (50, Resume ().spinsLeft);
		NoExceptions ();
	}

	[Fact]
	public void ARefillDueWhileClosedRestartsTheClockAtItsOwnDate ()
	{
		Start ();
		Do ("click StartButton");
		App.model.rouletteModel.spinsLeft = 44;
		// The clock started 25 minutes ago and the refill fell due 5 minutes ago. After resume, 44
		// becomes 49, and the next fill counts toward the date 15 minutes ahead, about 900
		// seconds, rather than a new full wait.
		App.model.rouletteModel.startedTime = DateTime.Now.AddMinutes (-25);
		DateTime next = DateTime.Now.AddMinutes (15);
		RouletteSystem.SaveSpinsFuture (new List<DateTime> { DateTime.Now.AddMinutes (-5), next });

		RouletteModel wheel = Resume ();
		Do ("wait 2");
		Assert.Equal ("49", Text ("SpinsLeftText"));
		Assert.Equal (next.ToString (), string.Join (",", wheel.RouletteFutureSpins));
		Assert.InRange (wheel.GetTimeUntilSpinFill (), 890, 900);
		NoExceptions ();
	}

	[Fact]
	public void NotificationIdsAreSavedAndLoadedOnResume ()
	{
		Start ();
		Do ("click StartButton");
		var ids = new Dictionary<int, int> { { 1000, 11 }, { 1001, 12 }, { 2000, 13 } };
		App.model.WorldModel.notificationIds = new Dictionary<int, int> (ids);
		FightSystem.SaveNotificationsIds ();

		Resume ();
		Assert.Equal (ids, App.model.WorldModel.notificationIds);
		NoExceptions ();
	}
}
