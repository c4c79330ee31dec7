/*
 * Manages three colored guardians (blue, yellow, green) that attack the enemy in turn.
 * GuardiansModel.Guardians is indexed by BattleModel.TurnIndex, so on each "nextTurn" the guardian
 * in that slot fires and spends one ammo. A guardian whose ammo reaches zero is replaced one turn
 * later by an empty slot colored none. Its damage reaches the enemy as "damageZombiesWave" after
 * DamageTurnIndex turns. Unlock requests pass through GetUnlockedGuardian, which re-broadcasts
 * them as refill, change or activate notifications per color. Activation adds a disabled guardian
 * to the active list and loads its ammo and level-based power.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

using Guardians;
using Commands;
using Controllers;

public class GuardiansController : MVCElement,InGamePlayNotifiable,RegistrableInGameplayController {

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
		switch (action) 
		{
			case "nextTurn":

			// A reference is captured here because ScheduleBlowUpGuardian later swaps the list
			// slot for a new Guardian. The shot animation and ScheduleDamage keep using this
			// object.
			Guardian _guardian = app.model.GuardiansModel.Guardians[app.model.BattleModel.TurnIndex];
			// A slot colored none fires no projectile and spends no ammo. GuardianShoot and
			// ScheduleDamage still run, but ScheduleDamage sends no damage for none.
			if(app.model.GuardiansModel.Guardians[app.model.BattleModel.TurnIndex].guardianColor !=  GuardiansColors.none) 
			{
				StartCoroutine (app.view.guardiansView.ShootProjectile (app.model.GuardiansModel.Guardians[app.model.BattleModel.TurnIndex].guardianColor));
				app.model.GuardiansModel.Guardians [app.model.BattleModel.TurnIndex].ammo --;
				app.hudObjectReferences.guardianHUDmanager.SetAmmoSliderCurrentValue ();
				// Ammo 1 becomes 0 here and triggers the blow-up. The slot itself is cleared one
				// TurnDuration later.
				if (app.model.GuardiansModel.Guardians [app.model.BattleModel.TurnIndex].ammo == 0) {
					BlowUpGuardian (app.model.GuardiansModel.Guardians [app.model.BattleModel.TurnIndex]);
				}
			}
			app.view.guardiansView.GuardianShoot(_guardian);
			StartCoroutine (ScheduleDamage (_guardian));
				break;
			case "initiate.guardians":
				InitiateGuardians ();
				break;

		case "activate.blue":
				// data[0] must be a boxed int, because the (int) unboxing cast throws for other
				// numeric types.
				GuardianStatusCheck (app.model.GuardiansModel.blueGuardian, (int)data[0]);
				break;

		case "activate.yellow":
			GuardianStatusCheck (app.model.GuardiansModel.yellowGuardian, (int)data[0]);
			break;

		case "activate.green":
			GuardianStatusCheck (app.model.GuardiansModel.greenGuardian, (int)data[0]);
			break;

		case "change.blue":
			// The view switches first, then the model's number is updated, saves are requested,
			// and ammo is refilled to the configured amount.
			app.view.guardiansView.ActivateGuardian(GuardiansColors.blue, (int)data[0]);
			app.model.GuardiansModel.blueGuardian.GuardianNumber = (int)data[0];

			app.InGamePlayNotify ("save.player.stopped", null);
			app.InGamePlayNotify ("save.to.disk", null);

			RefillGuardianAmmo(GuardiansColors.blue);
			break;

		case "change.yellow":
			app.view.guardiansView.ActivateGuardian(GuardiansColors.yellow, (int)data[0]);
			app.model.GuardiansModel.yellowGuardian.GuardianNumber = (int)data[0];

			app.InGamePlayNotify ("save.player.stopped", null);
			app.InGamePlayNotify ("save.to.disk", null);

			RefillGuardianAmmo(GuardiansColors.yellow);
			break;

		case "change.green":
			app.view.guardiansView.ActivateGuardian(GuardiansColors.green, (int)data[0]);
			app.model.GuardiansModel.greenGuardian.GuardianNumber = (int)data[0];

			app.InGamePlayNotify ("save.player.stopped", null);
			app.InGamePlayNotify ("save.to.disk", null);

			RefillGuardianAmmo(GuardiansColors.green);
			break;

			case "ammo.blue":
				RefillGuardianAmmo(GuardiansColors.blue);
				break;

			case "ammo.yellow":
				RefillGuardianAmmo(GuardiansColors.yellow);
				break;

			case "ammo.green":
				RefillGuardianAmmo(GuardiansColors.green);
				break;
			
		case "player.leave":

				app.view.guardiansView.GuardiansLeave ();

				SoundManagerModel.instance.PlaySoundEffect ("GuardianGoToCheckpoint");

			break;

		case "save.player.stopped":

			app.model.GuardiansModel.SaveModelData ();

			break;

		case "save.end.battle":

			app.model.GuardiansModel.SaveModelData ();

			break;

		case "playerWin":

			if (app.model.GuardiansModel.Projectiles != null) 
			{
			
				// The count is read once before the loop, and null entries are skipped. The list
				// is emptied after every object has been handled.
				for (int projectileCount = app.model.GuardiansModel.Projectiles.Count, j = 0; j < projectileCount ; j++) 
				{
				
					if (app.model.GuardiansModel.Projectiles [j] != null)
					{
						Destroy (app.model.GuardiansModel.Projectiles [j]);
					}
				}

				app.model.GuardiansModel.Projectiles.Clear ();
			}
			break;
		

		case "set.unlocked.guardian":

			// The flag makes the next RefillGuardianAmmo skip the HUD slider update and clear the
			// flag, so it covers exactly one refill.
			app.model.GuardiansModel.isUnlockingGuardian = true;

			GetUnlockedGuardian (app.model.GuardiansModel.lastUnlockedGuardian.guardianColor,app.model.GuardiansModel.lastUnlockedGuardian.GuardianNumber);

			break;
			default:
				break;
		}

	}

	/// <summary>
	/// For the given color, the method picks one of three notifications. If an active guardian has
	/// the same number, it sends "ammo.&lt;color&gt;". If it has a different number, it sends
	/// "change.&lt;color&gt;". If there is no active guardian of that color, it sends
	/// "activate.&lt;color&gt;". With blue number 2 active, unlocking blue 3 sends "change.blue"
	/// with 3. The number travels as data[0] and is unboxed as an int by the handlers.
	/// </summary>
	public void GetUnlockedGuardian(GuardiansColors guardianColor, int guardianNumber)
	{
		int _summonCost = app.model.InGameplayModel.jsonData.gameData.guardianSummonCost;
		Guardian _guardian;
		_guardian = app.model.GuardiansModel.GetActiveGuardianByColor (guardianColor);

		if (guardianColor == GuardiansColors.blue) {

			if (_guardian != null && _guardian.guardianNumber == guardianNumber) {
				app.InGamePlayNotify ("ammo.blue", null,guardianNumber);

			} else if (_guardian != null && _guardian.guardianNumber != guardianNumber) {
				app.InGamePlayNotify ("change.blue", null,guardianNumber);

			} else {
				app.InGamePlayNotify ("activate.blue", null, guardianNumber);

			
			}
		} else if (guardianColor == GuardiansColors.yellow) {
		
			if (_guardian != null && _guardian.guardianNumber == guardianNumber) {
				app.InGamePlayNotify ("ammo.yellow", null,guardianNumber);

			} else if (_guardian != null && _guardian.guardianNumber != guardianNumber) {
				app.InGamePlayNotify ("change.yellow", null,guardianNumber);

			} else {
				app.InGamePlayNotify ("activate.yellow", null, guardianNumber);
			}
		}
		else if (guardianColor == GuardiansColors.green) {

			if (_guardian != null && _guardian.guardianNumber == guardianNumber) {
				app.InGamePlayNotify ("ammo.green", null,guardianNumber);

			} else if (_guardian != null && _guardian.guardianNumber != guardianNumber) {
				app.InGamePlayNotify ("change.green", null,guardianNumber);

			} else {
				app.InGamePlayNotify ("activate.green", null, guardianNumber);
			}
		}
	}

	public void InitiateGuardians()
	{
		// Only guardians already flagged enabled get their view activated and the ammo slider
		// refreshed.
		InitialWakeGuardian (app.model.GuardiansModel.blueGuardian, 1);
		InitialWakeGuardian (app.model.GuardiansModel.yellowGuardian, 1);
		InitialWakeGuardian (app.model.GuardiansModel.greenGuardian, 1);

		app.view.guardiansView.GetGuardiansShootPosition ();
	}
		

	void GuardianStatusCheck(Guardian guardian, int guardianNumber)	{

		guardian.guardianNumber = guardianNumber;

		Guardian guardianTempHolder = new Guardian();

		guardianTempHolder.guardianColor = guardian.guardianColor;
		guardianTempHolder.isEnabled = guardian.isEnabled;
		guardianTempHolder.attackDamage = guardian.attackDamage;
		guardianTempHolder.ammo =  guardian.ammo;

		WakeGuardian (guardian, 1);
	}

	void WakeGuardian (Guardian guardian, float delay = 1)
	{

		// A disabled guardian is added to the active list and given stats. Outside battle this
		// happens at once; during battle it happens after delay seconds via
		// InsertGuardianInBattle. isEnabled and the refill are set at once in both cases, so
		// SetGuardianStats may later replace the refilled ammo with a saved value.
		if (!guardian.isEnabled) {
				
			Debug.LogWarning ("wake guardian " +guardian.guardianColor + guardian.guardianNumber);

			app.view.guardiansView.ActivateGuardian(guardian.guardianColor, guardian.guardianNumber);

			if (app.model.BattleModel.IsOnBattle)	
			{
				StartCoroutine (InsertGuardianInBattle (delay, guardian));

			}
			else
			{
				app.model.GuardiansModel.AddToActiveGuardiansList (guardian, 1);
				SetGuardianStats (guardian);
			}
			guardian.isEnabled = true;
			RefillGuardianAmmo(guardian.guardianColor);

			if (app.model.BattleModel.IsOnBattle)
			{
				app.hudObjectReferences.upperHUDManager.SetBattlePowersText ();
			}
			else
			{
				app.InGamePlayNotify ("save.player.stopped", null);
			}
		} 
		else 
		{
			// An already enabled guardian is only re-shown, refilled and saved. The active list is
			// not touched.
			Debug.LogWarning ("change guardian " +guardian.guardianColor + guardian.guardianNumber);

			app.view.guardiansView.ActivateGuardian (guardian.guardianColor, guardian.guardianNumber);

			RefillGuardianAmmo(guardian.guardianColor);
				
			app.hudObjectReferences.guardianHUDmanager.SetAmmoSliderCurrentValue();		

			if (!app.model.BattleModel.IsOnBattle)
			{
				app.InGamePlayNotify ("save.player.stopped", null);
			}
		}

		// Every path ends by asking listeners to write saves to disk.
		app.InGamePlayNotify ("save.to.disk", null);
	}

	void InitialWakeGuardian (Guardian guardian, float delay = 1)
	{

		if (guardian.isEnabled) {
		
			Debug.LogWarning ("wake guardian on start " + guardian.guardianColor + guardian.guardianNumber);

			app.view.guardiansView.ActivateGuardian (guardian.guardianColor, guardian.guardianNumber);
			app.hudObjectReferences.guardianHUDmanager.SetAmmoSliderCurrentValue ();
		}
	}

	public IEnumerator InsertGuardianInBattle(float delay, Guardian guardian)
	{
		
		// The delay is in seconds and lets the guardian join the battle after its activation is
		// shown.
		yield return new WaitForSeconds (delay);

		app.model.GuardiansModel.AddToActiveGuardiansList (guardian, 1);

		SetGuardianStats (guardian);

	}

	public void RefillGuardianAmmo(GuardiansColors guardianColor)
	{

		Debug.Log(guardianColor.ToString() +"Refill ammo");

		if (guardianColor == GuardiansColors.blue)
		{
			app.model.GuardiansModel.blueGuardian.ammo = app.model.InGameplayModel.jsonData.gameData.guardianAmmo;
		}
		else if (guardianColor == GuardiansColors.yellow)
		{
			app.model.GuardiansModel.yellowGuardian.ammo = app.model.InGameplayModel.jsonData.gameData.guardianAmmo;
		}
		else if (guardianColor == GuardiansColors.green)
		{
			app.model.GuardiansModel.greenGuardian.ammo = app.model.InGameplayModel.jsonData.gameData.guardianAmmo;
		}

		// Outside an unlock, the HUD is located with FindObjectOfType on each refill. During an
		// unlock, the flag is reset instead.
		if(	app.model.GuardiansModel.isUnlockingGuardian == false)
		{

			FindObjectOfType<GuardiansHUDManager>().SetAmmoSliderCurrentValue();
		}
		else if (app.model.GuardiansModel.isUnlockingGuardian == true) 
		{
			app.model.GuardiansModel.isUnlockingGuardian = false;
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

		app.controller.InGameController.inGameplayControllers.Add((InGamePlayNotifiable)controller);
	
	}

	IEnumerator WaitForMVCApplication()
	{
		while (app == null) {yield return new WaitForEndOfFrame ();}
			AddToInGameplayControllerList (this);
			app.mvcStart += MVCStart;
	}


	public IEnumerator ScheduleDamage(Guardian guardian){
		
		int _turns = 1;

		// The coroutine waits DamageTurnIndex - 1 turn durations. With DamageTurnIndex 3, it waits
		// with _turns at 1 and 2, so two turns pass. Values of 1 or less send the damage at once.
		// Ending the battle stops the wait and the damage early.
		while (app.model.BattleModel.DamageTurnIndex > _turns && RealTimeFightSystem.isOnBattle())
		{
			
			yield return new WaitForSeconds (app.model.BattleModel.TurnDuration);
			_turns ++;
		}

		if (RealTimeFightSystem.isOnBattle() && guardian.guardianColor != GuardiansColors.none) {

			// attackDamage travels as data[0]; EnemyController converts it with Convert.ToInt32.
			app.InGamePlayNotify ("damageZombiesWave", null, guardian.attackDamage);	
		}
	}

	public IEnumerator ScheduleBlowUpGuardian(int index){

		// The guardian stays in its slot for one more turn before it is removed.
		yield return new WaitForSeconds(app.model.BattleModel.TurnDuration);

		app.view.guardiansView.DeactivateGuardian(app.model.GuardiansModel.Guardians[index]);

		// In-memory saves for this color are set to ammo 0 and disabled. A later SetGuardianStats
		// then falls back to the configured ammo.
		PlayerPrefsManager.StoreIntInMemory (GuardiansModelSave.Ammo.ToString () + app.model.GuardiansModel.Guardians [index].guardianColor.ToString 	(), 0, Files.File1);
		PlayerPrefsManager.StoreBoolInMemory(GuardiansModelSave.isEnabled.ToString() + app.model.GuardiansModel.Guardians[index].guardianColor.ToString(), false, Files.File1);	

		// The old object is marked disabled before its slot is replaced, so references captured
		// elsewhere see it as disabled.
		app.model.GuardiansModel.Guardians[index].isEnabled = false;



		// The replacement keeps the list length, so TurnIndex still lines up with the slots. Its
		// color none makes "nextTurn" skip firing for this slot.
		app.model.GuardiansModel.Guardians[index] = new Guardian ();

		app.model.GuardiansModel.Guardians [index].guardianColor = GuardiansColors.none;



	}

	void SetGuardianStats(Guardian guardian)
	{

		int guardianIndex = FindGuardianIndex (guardian.guardianColor);

		// A stored ammo value above 0 is restored; otherwise the slot gets the configured full
		// ammo.
		if (PlayerPrefsManager.GetIntInMemory (GuardiansModelSave.Ammo.ToString () + guardian.guardianColor.ToString (), Files.File1) > 0) {		

			app.model.GuardiansModel.Guardians [guardianIndex].ammo = PlayerPrefsManager.GetIntInMemory (GuardiansModelSave.Ammo.ToString () + guardian.guardianColor.ToString (), Files.File1);

		} else {

			app.model.GuardiansModel.Guardians [guardianIndex].ammo = app.model.InGameplayModel.jsonData.gameData.guardianAmmo;
		}
		// Yellow reads guardian1Power, blue guardian2Power and green guardian3Power. Each is
		// indexed by that color's model guardian CurrentLevel, not by the passed object.
		if (guardian.guardianColor == GuardiansColors.yellow) {


			app.model.GuardiansModel.Guardians [guardianIndex].attackDamage = app.model.InGameplayModel.jsonData.gameData.guardian1Power[app.model.GuardiansModel.yellowGuardian.progression.CurrentLevel];

		} else if (guardian.guardianColor == GuardiansColors.blue) {

			app.model.GuardiansModel.Guardians [guardianIndex].attackDamage = app.model.InGameplayModel.jsonData.gameData.guardian2Power[app.model.GuardiansModel.blueGuardian.progression.CurrentLevel];

		} else if (guardian.guardianColor == GuardiansColors.green) {

			app.model.GuardiansModel.Guardians [guardianIndex].attackDamage = app.model.InGameplayModel.jsonData.gameData.guardian3Power[app.model.GuardiansModel.greenGuardian.progression.CurrentLevel];
		}

	}

	void BlowUpGuardian (Guardian guardian)
	{
		int guardianIndex = FindGuardianIndex (guardian.guardianColor);

		StartCoroutine (ScheduleBlowUpGuardian (guardianIndex));
	}

	int FindGuardianIndex(GuardiansColors guardianColor)
	{
		// Returns the index of the first guardian with that color, or -1 when none matches.
		return app.model.GuardiansModel.Guardians.FindIndex(x => x.guardianColor == guardianColor);
	}
}
