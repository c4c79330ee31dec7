// Jobs 7-9: reaching a checkpoint, upgrading guardians at it, leaving for the next stage; and the
// rules beneath them (unlock counts, the guardian rescued, the gold slice upgraded, level-up, MAX).
using Xunit;

/// <summary>
/// Each test starts a seeded or default game, plays it with clicks and waits through GameTest, and
/// checks the shown texts, the console and the models under MVCApplication.instance.
/// </summary>
public class CheckpointTests : GameTest
{
	static MVCApplication App { get { return MVCApplication.instance; } }

	// A new game one block before stage 1's end (the block itself is spun through the program).
	void StartOneBlockBeforeTheCheckpoint ()
	{
		Start (seed: 3);
		Do ("click StartButton");
		// Set after StartButton so they replace what the new game loaded; 11 travelled with 1 to
		// go leaves only the final block.
		App.model.WorldModel.playerDistanceTravelledInCheckpoint = 11;
		App.model.WorldModel.distanceUntilNextCheckpoint = 1;
	}

	void ReachTheCheckpointScene ()
	{
		StartOneBlockBeforeTheCheckpoint ();
		// Twelve seconds cover the spin and the rescue screen, and eight more the move into the
		// CheckPoint scene after the tap.
		Do ("click SpinButton", "wait 12", "click TapToContinueButton", "wait 8");
	}

	static float Wallet ()
	{
		// Reads the Fruit currency, the one the upgrade button spends, as the asserts below show.
		return App.model.PlayerModel.playerWallet.GetCurrencyByEnum (CurrencyType.Fruit).currencyFunds;
	}

	[Fact]
	public void LastBlockRescuesTheGuardianUpgradesGold1AndOpensTheCheckpoint ()
	{
		StartOneBlockBeforeTheCheckpoint ();
		Do ("click SpinButton", "wait 12");
		Assert.Equal ("Sunny", Text ("RescuedGuardianName"));
		Assert.Contains ("TapToContinueButton", GameConsole.Show ());

		Do ("click TapToContinueButton", "wait 8");
		string checkpoint = GameConsole.Show ();
		Assert.StartsWith ("scene: CheckPoint", checkpoint);
		// The bar starts empty and holds three purchases per level; the 75 for Gold1 is its 50
		// plus the 25 the checkpoint's slice upgrade adds.
		Assert.Contains ("YellowUpgradeBar: 0/3", checkpoint);
		Assert.Equal (75, PlayerPrefsManager.GetIntInMemory ("Gold1", Files.SaveGame));
		NoExceptions ();
	}

	[Fact]
	public void UpgradePaysTheCostFillsTheBarLevelsUpAndNeedsTheMoney ()
	{
		ReachTheCheckpointScene ();
		// With 200 funds and a cost of 50, one click leaves 150 and 1/3; two more leave 50, fill
		// the bar and raise the level, which resets the bar to 0/3 and the cost to 100.
		App.model.PlayerModel.playerWallet.GetCurrencyByEnum (CurrencyType.Fruit).SetFunds (200);
		Assert.Equal ("50", Text ("YellowUpgradeButtonLabel"));

		Do ("click YellowUpgradeButton");
		Assert.Equal (150, Wallet ());
		Assert.Contains ("YellowUpgradeBar: 1/3", GameConsole.Show ());

		Do ("click YellowUpgradeButton", "click YellowUpgradeButton", "wait 3");
		Assert.Equal (50, Wallet ());
		Assert.Equal ("50", Text ("WalletValue"));
		Assert.Equal (1, App.model.GuardiansModel.yellowGuardian.progression.CurrentLevel);
		Assert.Equal ("5", Text ("YellowAttack"));
		Assert.Equal ("100", Text ("YellowUpgradeButtonLabel"));
		Assert.Contains ("YellowUpgradeBar: 0/3", GameConsole.Show ());

		// 50 is less than the new cost of 100, so the click takes nothing and the bar stays empty.
		Do ("click YellowUpgradeButton");
		Assert.Equal (50, Wallet ());
		Assert.Contains ("YellowUpgradeBar: 0/3", GameConsole.Show ());
		NoExceptions ();
	}

	[Fact]
	public void ReadyGoesToStage2WithItsTitleDistanceAndBattles ()
	{
		ReachTheCheckpointScene ();
		Do ("click ReadyButton", "wait 1.5");
		string stage = GameConsole.Show ();
		Assert.StartsWith ("scene: Gameplay", stage);
		Assert.Equal ("2 / Misty Swamp", Text ("LevelTitle"));
		Assert.Equal ("2", Text ("CheckpointNumber"));
		Assert.Contains ("ProgressSlider: 0/15", stage);
		Assert.Contains ("battle markers: 2", stage);
		Assert.Equal ("75", Text ("Gold1Value"));
		// The two positions match the two battle markers on the 15-block stage.
		Assert.Equal (new[] { 5, 10 }, App.model.WorldModel.checkPointBattlePositions);
		NoExceptions ();
	}

	[Fact]
	public void TheThirdCheckpointOpensAndReadyStartsStage4 ()
	{
		Start (seed: 3);
		// Stored before StartButton so the new game loads at checkpoint 3; 17 travelled with 1 to
		// go then puts the next spin on that stage's last block.
		PlayerPrefsManager.StoreIntInMemory (WorldModelSave.currentCheckpoint.ToString (), 3, Files.BasePlayerPref);
		Do ("click StartButton");
		App.model.WorldModel.playerDistanceTravelledInCheckpoint = 17;
		App.model.WorldModel.distanceUntilNextCheckpoint = 1;
		Do ("click SpinButton", "wait 12");
		Assert.Equal ("Leafy", Text ("RescuedGuardianName"));
		Do ("click TapToContinueButton", "wait 8");
		Assert.StartsWith ("scene: CheckPoint", GameConsole.Show ());

		Do ("click ReadyButton", "wait 1.5");
		Assert.Equal ("4 / Frozen Peaks", Text ("LevelTitle"));
		Assert.Contains ("ProgressSlider: 0/21", GameConsole.Show ());
		Assert.Equal (new[] { 6, 12, 18 }, App.model.WorldModel.checkPointBattlePositions);
		NoExceptions ();
	}

	[Fact]
	public void LevelFifteenShowsMaxAndBuysNoMore ()
	{
		StartOneBlockBeforeTheCheckpoint ();
		// Set before the checkpoint is reached, so the upgrade screen opens at level 14.
		App.model.GuardiansModel.yellowGuardian.progression.CurrentLevel = 14;
		Do ("click SpinButton", "wait 12", "click TapToContinueButton", "wait 8");
		App.model.PlayerModel.playerWallet.GetCurrencyByEnum (CurrencyType.Fruit).SetFunds (10000);
		for (int i = 0; i < 7; i++)
			Do ("click YellowUpgradeButton");
		Do ("wait 3");
		Assert.Equal (15, App.model.GuardiansModel.yellowGuardian.progression.CurrentLevel);
		Assert.Equal ("MAX", Text ("YellowUpgradeButtonLabel"));
		// All seven clicks were charged 750 each, 5250 in all, leaving 4750; the next click, at
		// MAX, takes nothing.
		Assert.Equal (10000 - 7 * 750, Wallet ());
		Do ("click YellowUpgradeButton");
		Assert.Equal (10000 - 7 * 750, Wallet ());
		NoExceptions ();
	}

	[Fact]
	public void UnlockCountsRescuedGuardianAndUpgradedGoldSliceFollowTheCheckpoint ()
	{
		Start ();
		Do ("click StartButton");
		GuardiansModel guardians = App.model.GuardiansModel;
		// checkpoint: unlocked yellow, blue, green (those rescued before it); the guardian rescued at it
		int[,] expected = { { 1, 0, 0, 0 }, { 2, 1, 0, 0 }, { 3, 1, 1, 0 }, { 4, 1, 1, 1 }, { 5, 2, 1, 1 }, { 10, 3, 3, 3 } };
		GuardiansColors[] rescued = { GuardiansColors.yellow, GuardiansColors.blue, GuardiansColors.green, GuardiansColors.yellow, GuardiansColors.blue };
		// For the first five rows the guardian rescued there is checked too: number 1 of its
		// colour for the first three, number 2 for the yellow and blue after them.
		for (int i = 0; i < expected.GetLength (0); i++) {
			App.model.WorldModel.currentCheckPoint = expected [i, 0];
			Assert.Equal (expected [i, 1], guardians.GetUnlockedYellowGuardiansNumber ());
			Assert.Equal (expected [i, 2], guardians.GetUnlockedBlueGuardiansNumber ());
			Assert.Equal (expected [i, 3], guardians.GetUnlockedGreenGuardiansNumber ());
			if (i < rescued.Length) {
				Guardian guardian = guardians.GetGuardianToRescueOnCheckPoint ();
				Assert.Equal (rescued [i], guardian.guardianColor);
				Assert.Equal (i < 3 ? 1 : 2, guardian.guardianNumber);
			}
		}

		Roulette wheel = App.model.rouletteModel.rouletteReference;
		// Upgrades at checkpoints 3 and 6 together add 75 to Gold3 and 25 to Gold1, and leave
		// Gold2 at 100.
		App.model.WorldModel.currentCheckPoint = 3;
		App.controller.rouletteController.UpgradeRoulette ();
		App.model.WorldModel.currentCheckPoint = 6;
		App.controller.rouletteController.UpgradeRoulette ();
		Assert.Equal (150 + 75, wheel.GetSliceByName ("Gold3").GetSliceIntValue ());
		Assert.Equal (50 + 25, wheel.GetSliceByName ("Gold1").GetSliceIntValue ());
		Assert.Equal (100, wheel.GetSliceByName ("Gold2").GetSliceIntValue ());
		NoExceptions ();
	}

	[Fact]
	public void AnUpgradeHiddenBeforeItsSaveIsSavedWhenShownAgain ()
	{
		ReachTheCheckpointScene ();
		App.model.PlayerModel.playerWallet.GetCurrencyByEnum (CurrencyType.Fruit).SetFunds (200);
		Do ("click YellowUpgradeButton");
		// Hiding and showing the panel right after a purchase, before its save, must not lose it:
		// after one more click both purchases show in Model.json as yellowExp 2.
		UnityEngine.GameObject panel = UnityEngine.GameObject.Find ("YellowUpgrade");
		panel.SetActive (false);
		panel.SetActive (true);
		Do ("wait 0.5", "click YellowUpgradeButton", "wait 2");
		Assert.Contains ("\"yellowExp\":2", System.IO.File.ReadAllText (System.IO.Path.Combine (SaveDir, "Model.json")));
		NoExceptions ();
	}
}
