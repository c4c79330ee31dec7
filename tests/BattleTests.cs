/*
 * Plays the battle phase through GameTest's Do commands and checks how it ends: an enemy shot
 * down, a timeout, a lost battle, turn wrapping, the delay of guardian damage and the spacing of
 * interstitial ads. ToFirstBattle starts with seed 1 and spins into the first battle. The tests
 * then assert on the lines Do returns, on label texts and on the models behind
 * MVCApplication.instance, and each ends with NoExceptions.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

public class BattleTests : GameTest
{
	/// <summary>
	/// Spins to the first battle spot of stage 1 (block 4) and waits until the battle HUD is in;
	/// returns the jackpot shown before the battle.
	/// </summary>
	int ToFirstBattle ()
	{
		Start (seed: 1);
		Do ("click StartButton");
		for (int i = 0; i < 4; i++)
			Do ("click SpinButton", "wait 5");
		int jackpot = int.Parse (Text ("JackpotValue"));
		// Six more seconds bring the battle in, shown by the BattleMusic cue in Do's output and by
		// the ShootButton in the console.
		Assert.Contains ("* sound BattleMusic", Do ("wait 6"));
		Assert.Contains ("ShootButton", GameConsole.Show ());
		Assert.Equal ("28", Text ("BattleTimer"));
		return jackpot;
	}

	[Fact]
	public void ShootingTheEnemyDownWinsThreeHundredAndBringsTheWheelBack ()
	{
		int jackpot = ToFirstBattle ();
		// With 100 the enemy goes down (Lose); the timeout test's 30 only holds it off until the
		// timer ends.
		Assert.Contains ("* anim EnemySpine: Lose", Do ("click ShootButton 100"));
		Do ("wait 8");
		Assert.Equal (jackpot + 300, int.Parse (Text ("JackpotValue")));
		Assert.Contains ("SpinButton", GameConsole.Show ());
		Assert.DoesNotContain ("ShootButton", GameConsole.Show ());
		NoExceptions ();
	}

	[Fact]
	public void ACameraTweenSetLongerThanASecondStillStartsTheBattle ()
	{
		Start (seed: 1);
		Do ("click StartButton");
		Object.FindObjectOfType<CameraManager> ().secondsToUpdateCamera = 2;
		for (int i = 0; i < 4; i++)
			Do ("click SpinButton", "wait 5");
		Do ("wait 6");
		Assert.Contains ("* anim EnemySpine: Lose", Do ("click ShootButton 100"));
		NoExceptions ();
	}

	[Fact]
	public void HoldingTheEnemyOffUntilTheTimeRunsOutPaysTwoHundred ()
	{
		int jackpot = ToFirstBattle ();
		Do ("click ShootButton 30");
		string end = Do ("wait 30");
		Assert.Contains ("* anim EnemySpine: LoseTimeOut", end);
		Assert.DoesNotContain ("scene CheckPoint", end);
		Assert.Equal (jackpot + 200, int.Parse (Text ("JackpotValue")));
		Assert.Contains ("SpinButton", GameConsole.Show ());
		NoExceptions ();
	}

	[Fact]
	public void EnemyAtMaxHpSendsThePlayerToTheCheckpointOfTheSameStage ()
	{
		ToFirstBattle ();
		// With no shots the enemy keeps full HP and wins when time runs out, and checkpoint 1
		// becomes current.
		string end = Do ("wait 35");
		Assert.Contains ("* anim EnemySpine: Win", end);
		Assert.Contains ("* anim PlayerSpine: Leave", end);
		Assert.Contains ("* scene CheckPoint", end);
		Assert.Equal (1, MVCApplication.instance.model.WorldModel.currentCheckPoint);
		NoExceptions ();
	}

	[Fact]
	public void TurnIndexWrapsToZeroAtNumberOfTurns ()
	{
		Start ();
		Do ("click StartButton");
		BattleModel battle = MVCApplication.instance.model.BattleModel;
		// Starting from 0 makes each count exact: with NumberOfTurns 3, endTurn gives 1, then 2,
		// then wraps to 0.
		battle.TurnIndex = 0;
		for (int i = 1; i < battle.NumberOfTurns; i++) {
			MVCApplication.instance.InGamePlayNotify ("endTurn");
			Assert.Equal (i, battle.TurnIndex);
		}
		MVCApplication.instance.InGamePlayNotify ("endTurn");
		Assert.Equal (0, battle.TurnIndex);
		NoExceptions ();
	}

	/// <summary>
	/// Added to the in-game controllers so it gets every notification; it logs the game time of
	/// each nextTurn with the turn index then current, and of each damageZombiesWave with its first
	/// data value.
	/// </summary>
	class Recorder : InGamePlayNotifiable
	{
		public List<string> Seen = new List<string> ();
		public void MVCStart () { }
		public void OnInGamePlayNotification (string action, Object target, params object[] data)
		{
			if (action == "nextTurn")
				Seen.Add (Time.time.ToString ("0.00") + " turn " + MVCApplication.instance.model.BattleModel.TurnIndex);
			if (action == "damageZombiesWave")
				Seen.Add (Time.time.ToString ("0.00") + " damage " + data [0]);
		}
	}

	[Fact]
	public void GuardianShotDamagesTheEnemyDamageTurnIndexMinusOneTurnsLater ()
	{
		ToFirstBattle ();
		MVCApplication app = MVCApplication.instance;
		Recorder recorder = new Recorder ();
		app.controller.InGameController.inGameplayControllers.Add (recorder);
		// A yellow guardian in slot 1, as the guardian slice or panel puts it there in a battle.
		app.model.GuardiansModel.Guardians [1] = new Guardian { guardianColor = GuardiansColors.yellow, ammo = 5, attackDamage = 7, isEnabled = true };
		Do ("wait 6");

		string seen = string.Join ("\n", recorder.Seen);
		// Regex.Match takes the first match, so these are the first turn 1 and the first 7-damage
		// wave; with DamageTurnIndex 3 and TurnDuration 0.5 the hit must come 1.0 s after, checked
		// to one decimal place.
		float shot = float.Parse (Regex.Match (seen, @"([\d.]+) turn 1").Groups [1].Value);
		float hit = float.Parse (Regex.Match (seen, @"([\d.]+) damage 7").Groups [1].Value);
		Assert.Equal ((app.model.BattleModel.DamageTurnIndex - 1) * app.model.BattleModel.TurnDuration, hit - shot, 1);
		// One shot is fired in the six seconds, so ammo drops from 5 to 4.
		Assert.Equal (4, app.model.GuardiansModel.Guardians [1].ammo);
		NoExceptions ();
	}

	[Fact]
	public void InterstitialShowsAfterFightsIntervalForAdFightsWithoutOne ()
	{
		Start ();
		Do ("click StartButton");
		MVCApplication app = MVCApplication.instance;
		int interval = app.model.InGameplayModel.FightsIntervalForAd;
		string ads = "";
		// Every fight, won, timed out or lost, ends by moving the camera back to the gameplay view.
		for (int fight = 1; fight <= 2 * (interval + 1); fight++) {
			// Each pass posts, with no delay, the notification a finished fight sends, then waits
			// a second and marks A if an interstitial was shown, else -.
			app.ExecuteDelayed (() => app.InGamePlayNotify ("move.camera.to.gameplay.position"), 0f);
			ads += Do ("wait 1").Contains ("interstitial shown") ? "A" : "-";
		}
		// With FightsIntervalForAd 3 the eight passes must read ---A---A: an ad on every fourth
		// fight and none before the count is reached.
		Assert.Equal (new string ('-', interval) + "A" + new string ('-', interval) + "A", ads);
		NoExceptions ();
	}
}
