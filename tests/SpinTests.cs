// Jobs 3-5 (issue 9): spinning the wheel, its slice results, spins running out and refilling.
using System;
using System.Collections.Generic;
using Xunit;

public class SpinTests : GameTest
{
	static RouletteModel Wheel { get { return MVCApplication.instance.model.rouletteModel; } }

	[Fact]
	public void SpinSpendsOneTurnsTheWheelWalksAndGrowsTheJackpot ()
	{
		Start (seed: 2);
		Do ("click StartButton");
		Assert.Equal ("50", Text ("SpinsLeftText"));
		// Seed 2 makes the first spin stop on Gold5. From 50 spins that leaves 49, walks one of
		// the stage's 12 steps, and shows a jackpot of 100 and a wallet of 500.
		string spin = Do ("click SpinButton", "wait 6");
		Assert.Contains ("Roulette stopped on Gold5", spin);
		Assert.Contains ("* anim PlayerSpine: Run", spin);
		Assert.Equal ("49", Text ("SpinsLeftText"));
		Assert.Equal ("1/12", Text ("ProgressSlider"));
		Assert.Equal ("100", Text ("JackpotValue"));
		Assert.Equal ("500", Text ("WalletValue"));
		NoExceptions ();
	}

	[Fact]
	public void ControllersSwitchedOffAndOnHandleTheSpinOnce ()
	{
		Start (seed: 2);
		Do ("click StartButton");
		// Each controller object is switched off and on. Getting the same wallet and progress as a
		// single spin shows that no controller handles the spin twice after being re-enabled.
		foreach (string name in new[] { "PlayerController", "WorldController", "RouletteController", "GuardiansController", "BattleController", "EnemyController" }) {
			UnityEngine.GameObject controller = UnityEngine.GameObject.Find (name);
			controller.SetActive (false);
			controller.SetActive (true);
		}
		Do ("wait 0.1", "click SpinButton", "wait 6");
		Assert.Equal ("500", Text ("WalletValue"));
		Assert.Equal ("1/12", Text ("ProgressSlider"));
		NoExceptions ();
	}

	[Fact]
	public void MoreSpinsWishAndGoldSlicesPayOut ()
	{
		// Seed 38 gives MoreSpins, then Wish, then Gold1.
		Start (seed: 38);
		Do ("click StartButton");
		Assert.Contains ("stopped on MoreSpins", Do ("click SpinButton", "wait 4"));
		// The spin is spent at once, 50 to 49. MoreSpins pays only after the later wait, and the
		// count is capped back at 50.
		Assert.Equal ("49", Text ("SpinsLeftText"));
		Do ("wait 2");
		Assert.Equal ("50", Text ("SpinsLeftText"));
		Assert.Contains ("stopped on Wish", Do ("click SpinButton", "wait 4"));
		// The wish's moon animation is looked for in the third spin's output. That spin's Gold1
		// stop is checked in the accumulated Log.
		Assert.Contains ("* Moon: spine animation moon_0-1", Do ("click SpinButton", "wait 4"));
		Assert.Contains ("stopped on Gold1", Log);
		Assert.Equal ("50", Text ("WalletValue"));
		NoExceptions ();
	}

	[Fact]
	public void ThirdWishPaysTheJackpotIntoTheWallet ()
	{
		Start (seed: 13);
		Do ("click StartButton");
		// With two wishes already held, this spin's wish is the third. The moon plays moon_2-3,
		// the jackpot empties into the wallet, and the count goes back to 0.
		Wheel.currentWhishes = 2;
		string spin = Do ("click SpinButton", "wait 7");
		Assert.Contains ("stopped on Wish", spin);
		Assert.Contains ("* Moon: spine animation moon_2-3", spin);
		Assert.Equal ("100", Text ("WalletValue"));
		Assert.Equal ("0", Text ("JackpotValue"));
		Assert.Equal (0, Wheel.currentWhishes);
		NoExceptions ();
	}

	[Fact]
	public void GuardianSliceComesOnlyOnceGuardiansAreUnlocked ()
	{
		Start (seed: 1);
		Do ("click StartButton");
		SliceComponent guardian = Wheel.rouletteReference.GetSliceByName ("Guardian");
		// The Guardian slice has chance 0 until guardians unlock. The loop plays whole stages, at
		// most 40 rounds, until the checkpoint number reads 2.
		Assert.Equal (0, guardian.sliceData.sliceChance);
		for (int i = 0; i < 40 && Text ("CheckpointNumber") != "2"; i++)
			Do ("click SpinButton", "click ShootButton 20", "wait 3", "click TapToContinueButton", "wait 3", "click ReadyButton", "wait 3");
		guardian = Wheel.rouletteReference.GetSliceByName ("Guardian");
		Assert.True (guardian.sliceData.sliceChance > 0);

		// A very large chance makes the next stop land on Guardian, which refills the yellow
		// guardian's ammo from 3 to 10.
		guardian.sliceData.sliceChance = 100000;
		MVCApplication.instance.model.GuardiansModel.yellowGuardian.ammo = 3;
		Assert.Contains ("stopped on Guardian", Do ("click SpinButton", "wait 7"));
		Assert.Equal ("10/10", Text ("YellowAmmoBar"));
		NoExceptions ();
	}

	[Fact]
	public void SpinsRunOutGreyTheWheelAndRefillFiveOnSchedule ()
	{
		Start (seed: 2);
		Do ("click StartButton");
		Assert.Equal ("MAX", Text ("SpinTimerText"));
		Wheel.spinsLeft = 1;
		string spin = Do ("click SpinButton", "wait 5");
		Assert.Contains ("Spins are full!", spin);
		Assert.Equal ("0", Text ("SpinsLeftText"));
		// Spending the last spin queues one refill date, saved as spinsDatesLength in SpinsInfo,
		// and the timer starts near 20 minutes.
		Assert.Equal (1, PlayerPrefsManager.GetIntInMemory ("spinsDatesLength", Files.SpinsInfo));
		string hud = GameConsole.Show ();
		Assert.Contains ("WatchAdButton", hud);
		Assert.DoesNotContain ("SpinButton", hud);
		Assert.StartsWith ("19:5", Text ("SpinTimerText"));

		// After 1196 more seconds, about 20 minutes from the spin, five spins arrive, the timer
		// restarts and the spin button comes back.
		Do ("wait 1196");
		Assert.Equal ("5", Text ("SpinsLeftText"));
		Assert.StartsWith ("19:5", Text ("SpinTimerText"));
		hud = GameConsole.Show ();
		Assert.Contains ("SpinButton", hud);
		Assert.DoesNotContain ("WatchAdButton", hud);
		NoExceptions ();
	}

	[Fact]
	public void AddSpinsStopsAtTheCap ()
	{
		Start ();
		Do ("click StartButton");
		SliceComponent moreSpins = Wheel.rouletteReference.GetSliceByName ("MoreSpins");
		Wheel.spinsLeft = 30;
		MVCApplication.instance.InGamePlayNotify ("MoreSpins.Result", moreSpins);
		Do ("wait 6");
		Assert.Equal (35, Wheel.spinsLeft);
		Wheel.spinsLeft = 48;
		MVCApplication.instance.InGamePlayNotify ("MoreSpins.Result", moreSpins);
		Do ("wait 6");
		Assert.Equal (50, Wheel.spinsLeft);

		// Two refills are queued. From 44 the first adds 5 to reach 49 and the second is capped at
		// 50, and each call takes one date off the list.
		Wheel.RouletteFutureSpins = new List<DateTime> { DateTime.Now, DateTime.Now };
		Wheel.spinsLeft = 44;
		RouletteSystem.AddSpins ();
		Assert.Equal (49, Wheel.spinsLeft);
		RouletteSystem.AddSpins ();
		Assert.Equal (50, Wheel.spinsLeft);
		Assert.Empty (Wheel.RouletteFutureSpins);
		NoExceptions ();
	}

	[Fact]
	public void RefillScheduleHoldsOneRefillPerFiveMissingSpins ()
	{
		Start ();
		Do ("click StartButton");
		Wheel.spinsLeft = 49;
		// After the calls at 49 and 45, exactly one date is queued, about 1200 seconds ahead. At
		// 44 a second date follows, 1200 seconds after the first.
		RouletteSystem.SetFutureSpins ();
		Wheel.spinsLeft = 45;
		RouletteSystem.SetFutureSpins ();
		Assert.Single (Wheel.RouletteFutureSpins);
		Assert.InRange ((Wheel.RouletteFutureSpins [0] - DateTime.Now).TotalSeconds, 1195, 1201);
		Wheel.spinsLeft = 44;
		RouletteSystem.SetFutureSpins ();
		Assert.Equal (2, PlayerPrefsManager.GetIntInMemory ("spinsDatesLength", Files.SpinsInfo));
		Assert.Equal (1200, (Wheel.RouletteFutureSpins [1] - Wheel.RouletteFutureSpins [0]).TotalSeconds);

		// A fill that is due pays 5 (44 to 49), drops one date and resets secondsPassed.
		Wheel.secondsPassed = Wheel.secondsToFillSpin - 1;
		RouletteSystem.CheckNextSpinFill ();
		Assert.Equal (49, Wheel.spinsLeft);
		Assert.Single (Wheel.RouletteFutureSpins);
		Assert.Equal (0, Wheel.secondsPassed);

		Wheel.spinsLeft = 47;
		Wheel.RouletteFutureSpins.Clear ();
		// From 47 with an empty list, SetFutureSpinsFirstTime queues one date, and its fill is
		// capped at 50.
		RouletteSystem.SetFutureSpinsFirstTime ();
		Assert.Single (Wheel.RouletteFutureSpins);
		Wheel.secondsPassed = Wheel.secondsToFillSpin - 1;
		RouletteSystem.CheckNextSpinFill ();
		Assert.Equal (50, Wheel.spinsLeft);
		NoExceptions ();
	}

	[Fact]
	public void AnAdWatchedOnTheWayToABattleLeavesTheWheelLocked ()
	{
		Start (seed: 2);
		Do ("click StartButton");
		for (int i = 0; i < 3; i++)
			Do ("click SpinButton", "wait 7");
		Wheel.spinsLeft = 1;
		// The ad is watched 4.05 seconds into the spin, on the way to a battle. Even with five
		// spins, the wheel stays hidden until the battle is fought.
		Do ("click SpinButton", "wait 4.05", "click WatchAdButton");
		Assert.Equal (5, Wheel.spinsLeft);
		Assert.DoesNotContain ("SpinButton", GameConsole.Show ());
		Do ("wait 7", "click ShootButton 100", "wait 10");
		Assert.Contains ("SpinButton", GameConsole.Show ());
		NoExceptions ();
	}
}
