/*
 * Runs battle timing by reacting to string notifications passed through the shared in-gameplay
 * controller list. On "startBattle" it marks the battle active and starts two coroutines. One
 * sends "nextTurn" and then "endTurn" every TurnDuration seconds, and the other sends "endSecond"
 * once per second. While the world model's pause flag is set, both wait one frame at a time
 * instead. The controller advances the turn index with wraparound and counts battle seconds. When
 * the camera returns to gameplay, it resets the second count, counts fights toward an interstitial
 * ad, asks listeners to save, and writes prefs to file.
 */
using UnityEngine;
using System.Collections;

using Guardians;
using Commands;
using Controllers;
using TalroDor.Ads;


public class BattleController : MVCElement, InGamePlayNotifiable,RegistrableInGameplayController
{

	private float last = 0f;


	private void OnEnable ( )
	{
		// Registration is deferred to a coroutine because app may not be assigned yet when
		// OnEnable runs.
		StartCoroutine( WaitForMVCApplication() );
	}

	// Unsubscribes this controller from the global event mvcStart()
	private void OnDisable ( )
	{
		if( app != null )
		{
			app.mvcStart -= MVCStart;
			UnregisterInGameplayController(this);
		}
	}

	public void MVCStart()
	{
		
	}
	public void OnInGamePlayNotification(string action, Object target, params object[] data)
	{
		switch (action) 
		{
			case "endTurn":
				// The index wraps to 0 once it reaches NumberOfTurns, so between turns it stays in
				// 0..NumberOfTurns-1. With 3 turns it cycles 0,1,2,0. The HUD refresh runs before
				// the wrap, so it can briefly see NumberOfTurns.
				app.model.BattleModel.TurnIndex ++;
				app.hudObjectReferences.battleHUDManager.SetBattleHUDValue();
				if (app.model.BattleModel.TurnIndex == app.model.BattleModel.NumberOfTurns)
				{
					app.model.BattleModel.TurnIndex = 0;
				}
				break;
			case "endSecond":
				app.model.BattleModel.SecondsInBattle ++;

				
				break;
		
			case "move.camera.to.fight.position":

				app.inGameObjectReferences.cameraManager.StartUpdateCameraStart ();
				break;

			case "move.camera.to.gameplay.position":
				app.inGameObjectReferences.cameraManager.StartUpdateCameraToStandardPosition ();

				// Reset here so the next battle counts its seconds from zero.
				app.model.BattleModel.SecondsInBattle = 0;

				TryToShowInterstitial ();

				app.InGamePlayNotify ("save.end.battle", null);

				PlayerPrefsManager.SaveAllInFile (Files.File1);

				break;

			case "playerLose":
				app.model.BattleModel.IsOnBattle = false;
				break;
			case "playerWin":

				app.model.BattleModel.IsOnBattle = false;
				app.InGamePlayNotify ("player.Win2", null);
				break;
		

			case "startBattle":
				app.model.BattleModel.IsOnBattle = true;
				// Both loops continue only while RealTimeFightSystem.isOnBattle() holds.
				// BattleTurns sends "nextTurn" before "endTurn", so listeners act on the current
				// TurnIndex before this controller advances it.
				StartCoroutine (BattleTurns ());
				StartCoroutine( BattleTimeline () );
				app.InGamePlayNotify ("startBattle2", null);
				break;

		case "player.shoot":

				SoundManagerModel.instance.PlaySoundEffect("PlayerShoot");

				app.InGamePlayNotify ("damageZombiesWaveWithPlayer", null);

				break;
		default:
			break;
		}
	}


	void TryToShowInterstitial()
	{

		// The ad shows when the counter equals the interval, and the counter then resets. With an
		// interval of 3, the counter goes 0,1,2,3, so the ad shows on every fourth call.
		if (app.model.InGameplayModel.FightsForNextAd == app.model.InGameplayModel.FightsIntervalForAd) {
			AdsManager.instance.ShowInterstitial ();
			app.model.InGameplayModel.FightsForNextAd = 0;
		} else {

			app.model.InGameplayModel.FightsForNextAd ++;
		}
	}

	public void UnregisterInGameplayController(InGamePlayNotifiable inGamePlayController)
	{
		app.controller.InGameController.inGameplayControllers.Remove(inGamePlayController);
	}

	public void AddToInGameplayControllerList(RegistrableInGameplayController controller){

		if (app.controller.InGameController.inGameplayControllers == null)
		{
			app.controller.InGameController.inGameplayControllers = new System.Collections.Generic.List<InGamePlayNotifiable> ();
		}

		// The list holds InGamePlayNotifiable, so the registrable controller is cast before it is
		// added.
		app.controller.InGameController.inGameplayControllers.Add((InGamePlayNotifiable)controller);
	
	}

	IEnumerator WaitForMVCApplication()
	{
		while ( app == null ) {yield return new WaitForEndOfFrame();}
		AddToInGameplayControllerList (this);
		app.mvcStart += MVCStart;
	}

	public IEnumerator BattleTurns()
	{

		while ( RealTimeFightSystem.isOnBattle() ) 
		{
			if (app.model.WorldModel.pauseBattle == false) 
			{
				
				app.InGamePlayNotify ("nextTurn", null);
				app.InGamePlayNotify ("endTurn", null);

				yield return new WaitForSeconds (app.model.BattleModel.TurnDuration);


			} 
			else if (app.model.WorldModel.pauseBattle == true) 
			{

				yield return new WaitForEndOfFrame ();
			
			}
		}

		// Once the loop ends, "timeOut" is sent only if the seconds reached the configured
		// duration. This separates a time-out from a win or a loss.
		if (app.model.BattleModel.SecondsInBattle >= app.model.BattleModel.BattleDurationInSeconds) 
		{
			app.InGamePlayNotify ("timeOut", null);
		}
	}

	public IEnumerator BattleTimeline()
	{

		
		while ( RealTimeFightSystem.isOnBattle() ) 
		{
			if (app.model.WorldModel.pauseBattle == false) 
			{
				app.InGamePlayNotify ("endSecond", null);

				yield return new WaitForSeconds (1f);


			} 
			else if (app.model.WorldModel.pauseBattle == true) 
			{

				yield return new WaitForEndOfFrame ();

			}
		}
	}
}
