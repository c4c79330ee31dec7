// Jobs 10-12: summoning guardians, the wallet shop, rewarded ads; and the rules beneath them.
using System.IO;
using UnityEngine.Purchasing;
using Xunit;

public class ShopTests : GameTest
{
	static MVCApplication App { get { return MVCApplication.instance; } }

	/// <summary>
	/// A new game on stage 2 (the saved checkpoint), where the first yellow guardian is unlocked.
	/// </summary>
	void StartOnStage2 (float stardust)
	{
		Start (seed: 1);
		// The saved checkpoint is stored before StartButton so the run opens on stage 2. The
		// stardust is added as Junk currency once the run has begun.
		PlayerPrefsManager.StoreIntInMemory (WorldModelSave.currentCheckpoint.ToString (), 2, Files.BasePlayerPref);
		Do ("click StartButton");
		App.model.PlayerModel.playerWallet.AddFunds (CurrencyType.Junk, stardust);
	}

	static float Stardust ()
	{
		// Stardust is read as the Junk currency's funds.
		return App.model.PlayerModel.playerWallet.GetCurrencyByEnum (CurrencyType.Junk).currencyFunds;
	}

	[Fact]
	public void SummonPaysTheGuardianJoinsAndClosingBringsTheWheelBack ()
	{
		// 600 covers the 500 price and leaves 100, the wallet value checked after the summon.
		StartOnStage2 (600f);
		Assert.DoesNotContain ("GuardiansBackButton", GameConsole.Show ());

		Do ("click YellowGuardianButton");
		Assert.Equal ("Sunny", Text ("Guardian1Name"));
		Assert.Equal ("500", Text ("Guardian1Price"));
		Assert.DoesNotContain ("SpinButton", GameConsole.Show ());

		Do ("click Guardian1", "wait 3");
		Assert.Equal ("100", Text ("WalletValue"));
		Assert.Contains ("YellowAmmoBar: 10/10", GameConsole.Show ());
		Assert.Equal (1, App.model.GuardiansModel.GetActiveGuardianByColor (GuardiansColors.yellow).guardianNumber);

		Do ("click GuardiansBackButton", "wait 3");
		string hud = GameConsole.Show ();
		Assert.Contains ("SpinButton", hud);
		Assert.DoesNotContain ("GuardiansBackButton", hud);
		NoExceptions ();
	}

	[Fact]
	public void SummonShortOfMoneyPaysNothing ()
	{
		// 499 is one short of the 500 price. The wallet plays its Not animation, and nothing is
		// taken or summoned.
		StartOnStage2 (499f);
		string output = Do ("click YellowGuardianButton", "click Guardian1", "wait 3");
		Assert.Contains ("* anim WalletValue: Not", output);
		Assert.Equal (499f, Stardust ());
		Assert.Null (App.model.GuardiansModel.GetActiveGuardianByColor (GuardiansColors.yellow));
		NoExceptions ();
	}

	[Fact]
	public void SummonTheActiveGuardianRefillsItsAmmoAnotherSwaps ()
	{
		StartOnStage2 (1500f);
		App.model.WorldModel.currentCheckPoint = 5;
		Do ("click YellowGuardianButton", "click Guardian1");
		Guardian yellow = App.model.GuardiansModel.GetActiveGuardianByColor (GuardiansColors.yellow);
		yellow.ammo = 3;

		// Summoning the active guardian again only refills its ammo, from 3 to 10.
		Do ("click Guardian1", "wait 1");
		Assert.Equal (10, yellow.ammo);
		Assert.Contains ("YellowAmmoBar: 10/10", GameConsole.Show ());

		yellow.ammo = 3;
		// Summoning another number keeps the same Guardian object but changes its skin and number
		// and refills its ammo.
		Assert.Contains ("* YellowGuardian: skin Yellow2", Do ("click Guardian2", "wait 1"));
		Assert.Same (yellow, App.model.GuardiansModel.GetActiveGuardianByColor (GuardiansColors.yellow));
		Assert.Equal (2, yellow.guardianNumber);
		Assert.Equal (10, yellow.ammo);

		// Clicking the now active Guardian2 again changes no skin. By this point the four summon
		// clicks have spent all 1500.
		Assert.DoesNotContain ("skin", Do ("click Guardian2", "wait 1"));
		Assert.Equal (0f, Stardust ());
		NoExceptions ();
	}

	[Fact]
	public void WalletPacksCantConnectAndArePaidOnlyWhenTheStoreSaysSo ()
	{
		Start ();
		Do ("click StartButton", "click WalletButton");
		// With no products loaded, the packs read Can't connect. Pressing one still answers, and
		// buying spins is declined.
		Assert.Equal ("Can't connect", Text ("Cash1ButtonLabel"));
		Assert.Contains ("can be pressed now", Do ("click Cash1Button"));
		Assert.Contains ("purchase of rl_spins declined", Do ("click BuySpinsButton"));

		try {
			// rl_cash_1 is set with false and rl_cash_3 with true. Only the second is expected to
			// pay, and the first leaves the wallet at 0.
			StandInStore.SetProduct ("rl_cash_1", "$0.99", false);
			StandInStore.SetProduct ("rl_cash_3", "$4.99", true);
			Do ("click WalletBackButton", "click WalletButton");
			Assert.Equal ("Buy / $4.99", Text ("Cash3ButtonLabel"));
			Do ("click Cash1Button", "wait 3");
			Assert.Equal ("0", Text ("WalletValue"));
			Do ("click Cash3Button", "wait 3");
		} finally {
			// Clearing in finally means later tests start with no products even if an assertion
			// fails.
			StandInStore.Clear ();
		}
		Assert.Equal ("175000", Text ("WalletValue"));
		// The paid amount must also reach GameSave.json, not only the HUD.
		Assert.Contains ("175000", File.ReadAllText (Path.Combine (SaveDir, "GameSave.json")));
		NoExceptions ();
	}

	[Fact]
	public void WatchAdInGameplayAddsFiveSpins ()
	{
		Start ();
		Do ("click StartButton");
		App.model.rouletteModel.spinsLeft = 0;
		Do ("click SpinButton");
		string wallet = Text ("WalletValue");

		string output = Do ("click WatchAdButton", "wait 3");
		Assert.Contains ("rewardedVideo shown", output);
		Assert.Contains ("timesRewardedSpins=1", output);
		Assert.Equal ("5", Text ("SpinsLeftText"));
		Assert.Equal (wallet, Text ("WalletValue"));
		Assert.Contains ("\"rewardedVideoForSpins\":1", File.ReadAllText (Path.Combine (SaveDir, "Player.json")));

		// The StoreController's object is switched off and on. A second ad must then still pay
		// exactly five spins, not ten.
		UnityEngine.GameObject store = UnityEngine.Object.FindObjectOfType<StoreController> ().gameObject;
		store.SetActive (false);
		store.SetActive (true);
		App.model.rouletteModel.spinsLeft = 0;
		Do ("wait 1", "click SpinButton", "click WatchAdButton", "wait 3");
		Assert.Equal ("5", Text ("SpinsLeftText"));
		NoExceptions ();
	}

	[Fact]
	public void WatchAdAtTheCheckpointAdds1000Stardust ()
	{
		Start (seed: 1);
		Do ("click StartButton");
		App.model.WorldModel.distanceUntilNextCheckpoint = 1;
		// Clearing the battle positions lets the spin reach the checkpoint with no battle on the
		// way.
		App.model.WorldModel.checkPointBattlePositions.Clear ();
		Do ("click SpinButton", "wait 12", "click TapToContinueButton", "wait 5");
		int wallet = int.Parse (Text ("WalletValue"));
		int spins = App.model.rouletteModel.spinsLeft;

		string output = Do ("click WatchAdButton", "wait 3");
		Assert.Contains ("* particles JackpotParticles: play", output);
		Assert.Contains ("timesRewardedStardust=1, currentStardustAmount=" + (wallet + 1000), output);
		Assert.Equal ((wallet + 1000).ToString (), Text ("WalletValue"));
		// At the checkpoint the ad pays 1000 stardust and leaves the spin count unchanged.
		Assert.Equal (spins, App.model.rouletteModel.spinsLeft);
		Assert.Contains ("\"rewardedVideoForStardust\":1", File.ReadAllText (Path.Combine (SaveDir, "Player.json")));
		NoExceptions ();
	}
}
