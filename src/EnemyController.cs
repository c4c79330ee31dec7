/*
 * Runs the enemy side of a battle through notifications. On "getReady" it builds the enemy from
 * per-checkpoint stage data. Each turn its HP grows by its attack damage, and guardian or player
 * hits lower it. HP reaching MaxHP sends "playerLose", and HP falling to 0 or below sends
 * "playerWin". EnemyHPDelta collects each turn's net HP change, which "endTurn" hands to the enemy
 * view to move the enemy before the next growth is applied. On "nextTurn" it also picks a camera
 * zoom from the current HP.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

using Enemies;
using Commands;
using Controllers;

public class EnemyController : MVCElement,InGamePlayNotifiable,RegistrableInGameplayController {


	private void OnEnable ( )
	{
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
		switch (action) {
			case "getReady":
			GenerateEnemy ();
				break;
			case "startBattleAnimation":
				app.InGamePlayNotify ("startBattle", null);
				break;
			case "damageZombiesWave":

			// data[0] must hold the damage amount; GuardiansController's ScheduleDamage sends the
			// guardian's attackDamage there.
			DamageEnemy (data);


				break;

		case "damageZombiesWaveWithPlayer":
			
			// Player shots are ignored outside a battle; BattleController clears IsOnBattle on
			// "playerWin" and "playerLose".
			if(app.model.BattleModel.IsOnBattle)
			{
				DamageEnemyWithPlayer (  );

			}
			break;
			case "nextTurn":
			// The camera index is HP divided by 10, rounded down, then clamped to the zoom list.
			// HP 37 gives index 3, which becomes 2 when there are only 3 zooms. Negative HP clamps
			// to 0.
			app.inGameObjectReferences.cameraManager.currentCameraIndex = Mathf.FloorToInt (app.model.enemyModel.HP/10);

			if (app.inGameObjectReferences.cameraManager.currentCameraIndex >= app.inGameObjectReferences.cameraManager.zoomsList.Count){
				app.inGameObjectReferences.cameraManager.currentCameraIndex = app.inGameObjectReferences.cameraManager.zoomsList.Count - 1;
			}
			else if (app.inGameObjectReferences.cameraManager.currentCameraIndex < 0)
			{
				app.inGameObjectReferences.cameraManager.currentCameraIndex = 0;
			}

			StartCoroutine( app.inGameObjectReferences.cameraManager.UpdateCamera ());
				break;
			case "playerLose":
				app.view.enemyView.Win ();
				break;
			case "enemyWinsAnimation":
				app.InGamePlayNotify ("move.camera.to.gameplay.position", null);
				break;
			case "timeOut":
				app.view.enemyView.LoseTimeOut ();
				break;

		case "endTurn":

			// Movement starts only if HP changed this turn. It reads last turn's starting HP and
			// accumulated delta, so it must start before EnemyNextTurnActions overwrites both.
			if (app.model.enemyModel.EnemyHPDelta != 0) 
			{
				app.model.enemyModel.moveCoroutine = StartCoroutine (app.view.enemyView. UpdateEnemyPosition (app.model.enemyModel.EnemyInitialHP, app.model.enemyModel.EnemyHPDelta));
			}
			EnemyNextTurnActions ();
			break;

		case "startBattle2":
			break;
			
			default:
				break;
		}
	}



	void GenerateEnemy()
	{

		// currentCheckPoint is 1-based, so checkpoint 1 reads index 0 of each stage array. Integer
		// Random.Range excludes its maximum, so HP is the start value plus 0 up to one less than
		// the random value.
		app.model.enemyModel.HP = (app.model.InGameplayModel.jsonData.gameData.stageCurseStart[app.model.WorldModel.currentCheckPoint-1] + Random.Range(0,app.model.InGameplayModel.jsonData.gameData.stageCurseRandom[app.model.WorldModel.currentCheckPoint-1]));

		app.model.enemyModel.InitialHp 		= app.model.enemyModel.HP;

		app.model.enemyModel.AttackDamage 	= app.model.InGameplayModel.jsonData.gameData.stageEnemyPowerStart[app.model.WorldModel.currentCheckPoint-1] + Random.Range(0,app.model.InGameplayModel.jsonData.gameData.stageEnemyPowerRandom[app.model.WorldModel.currentCheckPoint-1]);

		// Height rises by enemyPositionPerHP for each HP point above this controller's own y, plus
		// the start offset. The x and z values come from InitialPosition.
		app.model.enemyModel.transform.position  =  new Vector3(app.model.enemyModel.InitialPosition.x,  transform.position.y + app.model.enemyModel.HP * app.model.InGameplayModel.jsonData.gameData.enemyPositionPerHP, app.model.enemyModel.InitialPosition.z		 ) + app.model.InGameplayModel.jsonData.gameData.enemyStartOffset  * Vector3.up ;



		ExtensionMethods.ExecuteDelayed (this, EnableEnemy, 1);




	}


	void EnableEnemy ()
	{
		app.view.enemyView.EnableEnemy();
	}


	void EnemyNextTurnActions()
	{
		
		// The delta for the coming turn starts at AttackDamage, and hits subtract from it. With HP
		// 50 and attack 5, EnemyInitialHP becomes 50, HP 55 and delta 5. A hit of 8 then gives HP
		// 47 and delta -3.
		app.model.enemyModel.EnemyHPDelta = 0;

		app.model.enemyModel.EnemyInitialHP =  app.model.enemyModel.HP;

		app.model.enemyModel.HP += app.model.enemyModel.AttackDamage;

		app.model.enemyModel.EnemyHPDelta = app.model.enemyModel.AttackDamage;

		// Reaching or exceeding MaxHP during growth is a loss for the player.
		if(app.model.enemyModel.HP >= app.model.enemyModel.MaxHP )
		{
			app.InGamePlayNotify ("playerLose", null);
		}
	}

	void DamageEnemy( object[] data)
	{
		// Convert.ToInt32 accepts any convertible numeric payload, so guardian damage need not be
		// a boxed int.
		int amount = System.Convert.ToInt32(data[0]);

		app.model.enemyModel.HP -= amount;

		app.model.enemyModel.EnemyHPDelta -= amount;

		app.view.enemyView.TakeHit();

		SoundManagerModel.instance.PlaySoundEffect ("EnemyTakeHit");

		// A win is signalled once, by the hit that brings HP to 0 or below.
		if (app.model.enemyModel.HP <= 0 && app.model.enemyModel.HP + amount > 0) 
		{
			app.InGamePlayNotify ("playerWin", null);
			app.view.enemyView.Lose();

			SoundManagerModel.instance.PlaySoundEffect("EnemyPop");

		}
		else if (app.model.enemyModel.HP >= app.model.enemyModel.MaxHP) 
		{

		}
		else if (app.model.enemyModel.HP < app.model.enemyModel.MaxHP && app.model.enemyModel.moveCoroutine != null) 
		{
			Debug.Log ("null");
		
		}
	}

	void DamageEnemyWithPlayer(  )
	{

		float amount =  app.model.PlayerModel.PlayerShootDamage;

		app.model.enemyModel.HP -= amount;

		app.model.enemyModel.EnemyHPDelta -= amount;

		SoundManagerModel.instance.PlaySoundEffect("EnemyTakeHitFromPlayer");

		// Any shot that leaves HP at or below 0 signals a win. Further shots are blocked by the
		// IsOnBattle check in the notification handler once "playerWin" clears that flag.
		if (app.model.enemyModel.HP <= 0) 
		{
			app.InGamePlayNotify ("playerWin", null);
			app.view.enemyView.Lose();
			SoundManagerModel.instance.PlaySoundEffect("EnemyPop");
		}
	}

	public void UnregisterInGameplayController(InGamePlayNotifiable inGamePlayController)
	{
		app.controller.InGameController.inGameplayControllers.Remove(inGamePlayController);
	}

	public void AddToInGameplayControllerList(RegistrableInGameplayController controller)
	{
		if(app.controller.InGameController.inGameplayControllers == null)
		{

			app.controller.InGameController.inGameplayControllers = new List<InGamePlayNotifiable>();
		}

		app.controller.InGameController.inGameplayControllers.Add(controller);

	}

	IEnumerator WaitForMVCApplication()
	{
		// Polls at each frame end until app is set, then registers and subscribes. OnDisable
		// undoes both only when app is set.
		while (app == null) {yield return new WaitForEndOfFrame ();}
			AddToInGameplayControllerList (this);
			app.mvcStart += MVCStart;
	}

}
