/*
 * Static battle helpers working on the shared app model. StartFight updates the fight counters and
 * difficulty, activates the enemy wave view, then moves the camera to the current enemy.
 * UpdateDifficultySettings raises difficulty once the no-hit fight count reaches its threshold,
 * and IncrementTimeBetweenWaves wraps the between-fights counter. GameOver deletes saved spin and
 * checkpoint data, resets player, roulette, distance and soft currency, and cancels scheduled
 * notifications. isOnBattle ends a battle once its elapsed seconds reach the configured duration.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityCoroutine = System.Collections.IEnumerator;

/// <summary>
/// General actions for controlling battle encounters.
/// </summary>
public abstract class RealTimeFightSystem : Utils
{
	public static void StartFight()
	{
		// Difficulty counters are updated inside CreateRandomZombieWave, before the camera moves.
		CreateRandomZombieWave();
		MoveCameraToFightPosition();
	}
	
	public static void CreateRandomZombieWave()
	{
		GameObject zombieWave = app.view.enemyView.gameObject;

		UpdateDifficultySettings ();

		// enable zombie wave
		zombieWave.SetActive(true);
	}

    /// <summary>
    /// Called on each fight start, and adds 1 to both counters each time.
    /// </summary>
    public static void UpdateDifficultySettings()
    {
         
        //value to increment the time between battles
        app.model.WorldModel.fightsToIncreaseTimeBetweenInFight++;

        //value to increment or reduce the difficulty of the fight
        app.model.PlayerModel.difficultyModel.numberOfFightsWithoutTakingHit++;

        // difficulty increment - player does not take damage for a
        // determined number of battles 
        if (app.model.PlayerModel.difficultyModel.numberOfFightsWithoutTakingHit >= app.model.PlayerModel.difficultyModel.fightsToIncreaseZombiesInWave)
        {
            // Nothing here resets the no-hit counter, so while it stays at or above the threshold,
            // each further fight start adds another 1 to difficulty.
            app.model.PlayerModel.difficultyModel.difficulty++;
        }

        IncrementTimeBetweenWaves();
    }

    /// <summary>
    /// Wraps the counter to 0 when it reaches the threshold: with threshold 4 the values run 1, 2,
    /// 3, then 4 becomes 0.
    /// </summary>
    public static void IncrementTimeBetweenWaves()
    {
        //reset number of battles
		if
            ( app.model.WorldModel.fightsToIncreaseTimeBetweenInFight >= app.model.PlayerModel.difficultyModel.fightsToIncreaseTimeBetweenInFight)
            
		{
            app.model.WorldModel.fightsToIncreaseTimeBetweenInFight = 0;
        }
    }
    
    /// <summary>
    /// Moves the camera to fight position.
    /// </summary>
	public static void MoveCameraToFightPosition()
	{
		//move the camera to the current enemy
        app.inGameObjectReferences.cameraManager.currentCameraIndex = (int)Mathf.Abs((Mathf.Floor(app.model.WorldModel.currentEnemyModel.transform.position.x)));
        // The index set above is the absolute floor of the enemy's x: x = -3.4 floors to -4,
        // giving 4, and x = 2.7 gives 2.
        app.inGameObjectReferences.cameraManager.lastIndexUsed = 1000;
        app.InGamePlayNotify("move.camera.to.fight.position");


	}

    /// <summary>
    /// time is tested against AttackRate without a power-up and against the power-up's reloadTime
    /// with one. A non-zero remainder returns true, and with a power-up it also fires a power-up
    /// shot at the current enemy. An exact multiple returns false; for example, with AttackRate 3,
    /// time 4 gives true and time 6 gives false.
    /// </summary>
    public static bool TryToShoot(int time)
    {
        
        if(app.model.PlayerModel.currentPowerUp.name == "none" && time % app.model.PlayerModel.AttackRate != 0)
            return true;

        if(app.model.PlayerModel.currentPowerUp.name != "none" && time % app.model.PlayerModel.currentPowerUp.reloadTime != 0)
        {
            // Passed by ref, so ShootWithPowerUp can replace the stored enemy reference.
            FightSystem.ShootWithPowerUp(ref app.model.WorldModel.currentEnemyModel);
            return true;
        }

        return false;
    }

    public static bool TryToKillPlayer()
    {
        return false;
    }

    public static void RealTimeFightLoop()
    {
        FightSystem.SubtractDifficulty(ref app.model.PlayerModel.difficultyModel);
    }

    public static void RealTimeShootWithPowerUp()
    {
    }
	
	public static void RealTimePlayerTakeDamage()
	{
        // Pauses the battle rather than ending it; GameOver clears this flag.
        app.model.WorldModel.pauseBattle = true;
	}
	
	public static void MoveZombieWaveBack()
	{
		//move the enemy back to move the camera back
        app.model.WorldModel.currentEnemyModel.InitialPosition = new Vector2(-8.7f, 1.52f);
	}

	/// <summary>
	/// Saved spin schedule, skin and checkpoint keys are deleted before the model is reset, so the
	/// next load starts from a fresh state.
	/// </summary>
	public static void GameOver()
	{
        PlayerPrefsManager.DeleteTag("currentSkin", Files.SpinsInfo);

        RouletteSystem.EmptySpinsFuture();
        
        PlayerPrefsManager.StoreInt("isNewGame",0);
        
        PlayerPrefsManager.DeleteTag("currentNumberOfSpins", Files.SpinsInfo);
        PlayerPrefsManager.DeleteTag("currentCheckpoint", Files.SpinsInfo);

        //clock control
        app.model.WorldModel.isClockStopped = true;

        app.model.WorldModel.battleEnded = true;
        app.model.WorldModel.pauseBattle = false;
		
		//restart player values
        app.model.InGameplayModel.jsonData.PopulatePlayerModelGameOver();
        
        app.model.rouletteModel.spinsLeft = 50;
        
        app.model.WorldModel.playerTotalDistanceTravelled = 0;

        // Takes the first spinsToPass entry, so that list must not be empty.
        app.model.WorldModel.distanceUntilNextCheckpoint = app.model.InGameplayModel.jsonData.gameData.spinsToPass[0];

        // Removes an amount equal to the wallet's current soft-currency balance.
        app.model.PlayerModel.playerWallet.RemoveFunds(CurrencyType.SoftCurrency,
                                                       app.model.PlayerModel.playerWallet.
                                                       GetCurrencyByEnum(CurrencyType.SoftCurrency)
                                                       .currencyFunds);
        
        // Cancels every scheduled local notification, including the spin-refill one created by
        // RouletteSystem.SetFutureSpins.
        Assets.SimpleAndroidNotifications.NotificationManager.CancelAll();
    }
    #region deprecated

	public static void KillZombieWave() {
	}

	public static void CheckIfZombieWaveIsAlive() {
	}
    #endregion

	/// <summary>
	/// Always reports the wave as alive.
	/// </summary>
	public static bool IsZombieWaveDead() {
		return false;
	}

	/// <summary>
	/// Starts the camera's return to its standard position and steps lastIndexUsed down by one.
	/// </summary>
	public static void MoveZombieWaveBackOnPlayerMove()
	{
        app.inGameObjectReferences.cameraManager.StartUpdateCameraToStandardPosition();
        app.inGameObjectReferences.cameraManager.lastIndexUsed--;
    }

    public static void UpdateTimer()
    {
    }

    /// <summary>
    /// Only difficulty and the between-fights counter are reset; the no-hit counter is left as it
    /// is.
    /// </summary>
    public static void RestartDifficultySettings()
    {
        //reset the difficulty 
        app.model.PlayerModel.difficultyModel.difficulty = 0;
        //reset the time between battles
        app.model.WorldModel.fightsToIncreaseTimeBetweenInFight = 0;
    }

	public static int TimeLeftForNextBattle()
	{
        return 0;
    }
		
	/// <summary>
	/// Duration is checked first: once SecondsInBattle reaches BattleDurationInSeconds, the flag is
	/// cleared as a side effect and false is returned (60 of 60 gives false). Otherwise the stored
	/// IsOnBattle flag decides.
	/// </summary>
	public static bool isOnBattle()
	{
		if(app.model.BattleModel.SecondsInBattle >= app.model.BattleModel.BattleDurationInSeconds)
		{
			app.model.BattleModel.IsOnBattle = false;
			return false;
		}
		else if(!app.model.BattleModel.IsOnBattle)
			return false;
		return true;
	}
}
