/*
 * Reacts to in-game notifications for the player character. It turns roulette gold results into
 * wallet funds and drives the run, idle, shoot, flip and win animations on the player view. It
 * also picks a guardian after a guardian result and moves the piggy bank into the wallet when
 * wishes fill. It joins the shared notification list only once app is set, through a coroutine
 * started on enable, and leaves it on disable. Most handlers read or write model flags such as
 * isLeft and isWalking, then call into app.view.playerView.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlayerController: MVCElement, InGamePlayNotifiable , RegistrableInGameplayController{
	public PlayerModel playerModel;

	public List<InGamePlayNotifiable> inGameplayControllers = new List<InGamePlayNotifiable>();

	// Use this for initialization
	void OnEnable ()
	{
		// app may not be set yet when the object is enabled, so registration and the mvcStart
		// subscription wait inside WaitForMVCApplication.
		StartCoroutine (WaitForMVCApplication ());


	}



	void OnDisable ()
	{
		// Guards against app still being null, as when the object is disabled before the wait
		// coroutine has registered anything.
		if (app != null) {			
			app.mvcStart -= MVCStart;
			UnregisterInGameplayController (this);

		}
	}

	/// <summary>
	/// Runs on the app's mvcStart event, which is subscribed only after app exists.
	/// </summary>
	public void MVCStart(){
		LoadWalletData ();
		app.view.playerView.GetPlayerShootPosition ();
	}

	#region InGameNotifiable

	/// <summary>
	/// Each action string maps to one reaction, and actions not listed fall through with no effect.
	/// For result actions, target carries the SliceComponent that RouletteController passes along.
	/// </summary>
	public void OnInGamePlayNotification (string action, Object target, params object[] data)
	{
		switch (action) {
		#region Pickups

		case "whishes.full":
			RescuePiggyBankValue ();
			break;

		#endregion

		#region Roulette
		case "nextTurn":
			// Example: with playerModel.TurnIndex 1, the shot starts on battle turn 1, and
			// damageZombiesWave with AttackDamage is sent on battle turn 3, two turns later.
			if (playerModel.TurnIndex == app.model.BattleModel.TurnIndex) {
				Debug.Log ("player started attacking animation");
				app.InGamePlayNotify ("player.Shoot");
			}

			if (playerModel.TurnIndex + 2 == app.model.BattleModel.TurnIndex) {
				app.InGamePlayNotify ("damageZombiesWave", null, playerModel.AttackDamage);
			}

			break;

		// All five gold tiers share one path; the amount comes from the slice itself, not from the
		// action name.
		case "Gold1.Result":
			AddToWallet (target);
			break;

		case "Gold2.Result":
			AddToWallet (target);
			break;

		case "Gold3.Result":
			AddToWallet (target);
			break;


		case "Gold4.Result":	
			AddToWallet (target);
			break;


		case "Gold5.Result":
			AddToWallet (target);
			break;


		case "Guardians.Result":
			// The guardian is picked 5.2 seconds after the result, by way of
			// GuardiansResultCoroutine.
			StartCoroutine (GuardiansResultCoroutine ());
			break;

													
		#endregion



		#region Player Movement

		// Starts pushing the zombie wave back while the wheel is still slowing, before player.Move
		// arrives.
		case "roulette.Decelerating":
			StartCoroutine (app.view.enemyView.MoveZombieWaveBackOnPlayerMove ());
			break;


		case "player.Move":
			PlayerMovementAnimation ();
			app.hudObjectReferences.chekpointProgressionSlider.GO ();
			break;

		case "player.Stopped":
			PlayerStop ();
			break;
	

		// Reaching a checkpoint ends movement the same way as a plain stop.
		case "player.Reached.Checkpoint":
			PlayerStop ();
			break;
		#endregion


		#region Player Combat

		case "player.Shoot":
			PlayerShoot ();
			StartCoroutine (app.view.playerView.ShootProjectile(null));
			break;

		
		case "player.power.over":
			break;


		case "damagePlayer":
			break;
		case "playerBackToStandardPosition":
			PlayerBackToPositionAfterGrab ();
			break;

		case "player.Flip":
			FlipPlayer ();
			break;

		case "activate.visual":
			InitiatePlayer ();
			break;

		case "player.Died":
			ResetPlayerAfterDeath ();
			break;
			
		case "buy.ammo":
			break;


			
		#endregion

		#region Battle logic

			case "playerLose":
				app.InGamePlayNotify ("enemyWinsAnimation");
				break;
		
			// Win and time-out play the same win animation but raise the piggy bank by different
			// rules in InGameplayModel.
			case "playerWin":
				app.view.playerView.Win ();
				app.model.InGameplayModel.IncreasePiggyBankWinBattle ();
				break;

			case "timeOut":
				app.view.playerView.Win ();
				app.model.InGameplayModel.IncreasePiggyBankBattleTimeOut ();
				break;


		#endregion

		#region Player Left Game

		case "player.leave":
			app.view.playerView.Leave ();
			break;

		#endregion


		#region Save Data

		// Both save actions write the same player model data.
		case "save.player.stopped":
			playerModel.SaveData ();
			break;

		case "save.end.battle":
			playerModel.SaveData ();
			break;

		#endregion

	}

	}
		

	#endregion
	#region PlayerMovement

	/// <summary>
	/// Applies the saved or random skin first. Then it reattaches the player view under the app
	/// view, zeroes its position and the animator's x while keeping the animator's y, and shows the
	/// animator.
	/// </summary>
	private void InitiatePlayer(){
		SetPlayerCurrentSkin ();

		app.view.playerView.gameObject.transform.SetParent (app.view.gameObject.transform);
		app.view.playerView.transform.localPosition = Vector2.zero;
		app.view.playerView.playerAnimator.transform.localPosition = new Vector2(0f, app.view.playerView.playerAnimator.transform.localPosition.y);
		app.view.playerView.playerAnimator.gameObject.SetActive (true);
	}
		


	/// <summary>
	/// Does the same reattach and reset as InitiatePlayer but hides the animator. If the player was
	/// facing left, it flips back, and FlipPlayer toggles isLeft on app.model.PlayerModel.
	/// </summary>
	private void ResetPlayerAfterDeath(){

		app.view.playerView.gameObject.transform.SetParent (app.view.gameObject.transform);
		app.view.playerView.transform.localPosition = Vector2.zero;
		app.view.playerView.playerAnimator.transform.localPosition = new Vector2(0f, app.view.playerView.playerAnimator.transform.localPosition.y);
		app.view.playerView.playerAnimator.gameObject.SetActive (false);
		if (playerModel.isLeft) {
			FlipPlayer ();
		}
	}


	/// <summary>
	/// Random.Range with ints excludes its upper bound, so the index runs from 1 to skins.Length -
	/// 1 and element 0 is never chosen; with 4 skins the result is 1, 2 or 3. The name is stored
	/// under currentSkin so SetPlayerCurrentSkin reuses it.
	/// </summary>
	public void SetPlayerRandomSkin(){
		int skinIndex = 0;
		int playerSkinCount = app.view.playerView.skins.Length;
		skinIndex = UnityEngine.Random.Range (1, playerSkinCount);
		string skinName = app.view.playerView.skins [skinIndex].Name;
		playerModel.lastSkin = skinName;
		app.view.playerView.playerSkeleton.initialSkinName = skinName;
		app.view.playerView.SetSkin (skinName);
		app.view.playerView.gameObject.SetActive (true);

		PlayerPrefsManager.StoreString ("currentSkin", skinName);
	}

	/// <summary>
	/// A missing key and an empty stored name both lead to a new random skin; otherwise the stored
	/// name is applied and the view shown.
	/// </summary>
	public void SetPlayerCurrentSkin(){
		if (PlayerPrefsManager.Exists ("currentSkin", Files.playerPrefs)) {
			playerModel.lastSkin = PlayerPrefsManager.GetStringInMemory ("currentSkin");
		} else {
			playerModel.lastSkin = string.Empty;
		}
		 
		if (playerModel.lastSkin == string.Empty) {
			SetPlayerRandomSkin ();
			return;
		}
		app.view.playerView.SetSkin (playerModel.lastSkin);
		app.view.playerView.gameObject.SetActive (true);


	}


	/// <summary>
	/// Turns a left-facing player around before running; FlipPlayer also toggles the isLeft flag.
	/// </summary>
	private void PlayerMovementAnimation(){
		
		app.view.playerView.Run ();

		if (playerModel.isLeft)
		{			
			FlipPlayer();			
		}		
		playerModel.isWalking = true;
	
	}

	private void PlayerStop(){
		playerModel.isWalking = false;
		app.view.playerView.Idle ();
	}


	private void PlayerShoot(){
		app.view.playerView.Shoot ();
	}

	/// <summary>
	/// After a grab, shooting resumes only while the battle is still running; once battleEnded is
	/// set, nothing is played.
	/// </summary>
	private void PlayerBackToPositionAfterGrab(){
		if (!app.model.WorldModel.battleEnded) {
			app.view.playerView.Shoot ();
		}
	}

	/// <summary>
	/// Each call flips the view and toggles isLeft, so two calls return to the starting state.
	/// </summary>
	public void FlipPlayer(){
		app.view.playerView.FlipPlayer ();
		app.model.PlayerModel.isLeft = !app.model.PlayerModel.isLeft;
	}

	/// <summary>
	/// target must be a SliceComponent, or the cast throws InvalidCastException; its sliceIntValue
	/// is added as soft currency.
	/// </summary>
	private void AddToWallet(Object sliceComponent){
		SliceComponent slice = (SliceComponent)sliceComponent;
		int value = slice.sliceData.sliceIntValue;
		playerModel.playerWallet.AddFunds (CurrencyType.Soft, value);	
	}


	#endregion


	private void LoadWalletData(){
		

	}
	#region Guardians


	/// <summary>
	/// Picks one unlocked guardian at random. If a guardian of that color is already active, it
	/// sends ammo.&lt;color&gt;; otherwise it sends activate.&lt;color&gt; with a random unlocked
	/// index. With no guardian unlocked, nothing is sent.
	/// </summary>
	void GuardiansManager(){
		Guardian guardian =  GenerateRandomGuardianByChance ();
		// The 0 fallback is never sent, because every send sits inside the null check below.
		int guardianIndex =  guardian != null ? GenerateRandomUnlockedGuardianForColor (guardian.guardianColor) : 0;
		if (guardian != null) {
			if (guardian.guardianColor == GuardiansColors.yellow) {
				if (app.model.GuardiansModel.GetActiveGuardianByColor (GuardiansColors.yellow) != null) {
					app.InGamePlayNotify ("ammo.yellow");
				} else {
					app.InGamePlayNotify ("activate.yellow", null, guardianIndex);
				}
			}

			if (guardian.guardianColor == GuardiansColors.blue) {
				if (app.model.GuardiansModel.GetActiveGuardianByColor (GuardiansColors.blue) != null) {
					app.InGamePlayNotify ("ammo.blue");
				} else {
					app.InGamePlayNotify ("activate.blue", null, guardianIndex);
				}
			}

			if (guardian.guardianColor == GuardiansColors.green) {
				if (app.model.GuardiansModel.GetActiveGuardianByColor (GuardiansColors.green) != null) {
					app.InGamePlayNotify ("ammo.green");
				} else {
					app.InGamePlayNotify ("activate.green", null, guardianIndex);
				}
			}				
		}
	}

	/// <summary>
	/// Each color uses its own unlocked count as the exclusive upper bound, so with 3 blue
	/// guardians unlocked the index is 1 or 2. A color outside the three keeps the default of 1.
	/// </summary>
	int GenerateRandomUnlockedGuardianForColor(GuardiansColors guardianColor){

		int index = 1;

		if (guardianColor == GuardiansColors.blue) {
			int unlockedBlueGuardians = app.model.GuardiansModel.GetUnlockedBlueGuardiansNumber ();
			index = UnityEngine.Random.Range (1, unlockedBlueGuardians);
		} else if (guardianColor == GuardiansColors.yellow) {
			int unlockedYellowGuardians = app.model.GuardiansModel.GetUnlockedYellowGuardiansNumber ();
			index = UnityEngine.Random.Range (1, unlockedYellowGuardians);
		} else if (guardianColor == GuardiansColors.green) {
			int unlockedGreenGuardians = app.model.GuardiansModel.GetUnlockedGreenGuardiansNumber ();
			index = UnityEngine.Random.Range (1, unlockedGreenGuardians);

		}

		return index;
	}

	/// <summary>
	/// Reads the piggy bank before resetting it, so the full amount reaches the wallet; the wallet
	/// text is refreshed afterwards.
	/// </summary>
	void RescuePiggyBankValue(){
		float piggyBankValue = app.model.InGameplayModel.piggyBank;
		app.model.PlayerModel.playerWallet.AddFunds (CurrencyType.Soft, piggyBankValue);
		app.model.InGameplayModel.ResetPiggyBankValue ();
		app.hudObjectReferences.shopsHUDManager.UpdateWalletTextValue ();
		Debug.LogWarning ("Got piggy bank value");
	}

	/// <summary>
	/// Every unlocked color gets an equal chance: with yellow and green unlocked, Range(0, 2) picks
	/// each with probability 1/2. Returns null when none is unlocked.
	/// </summary>
	Guardian GenerateRandomGuardianByChance(){
		List<Guardian> guardianList = new List<Guardian> ();

		if (app.model.GuardiansModel.isYellowGuardianUnlocked ()) {
			guardianList.Add (app.model.GuardiansModel.yellowGuardian);
		}

		if (app.model.GuardiansModel.isBlueGuardianUnlocked ()) {
			guardianList.Add (app.model.GuardiansModel.blueGuardian);
		}

		if (app.model.GuardiansModel.isGreenGuardianUnlocked ()) {
			guardianList.Add (app.model.GuardiansModel.greenGuardian);
		}

		if (guardianList.Count > 0) {
			int randomGuardian = UnityEngine.Random.Range (0, guardianList.Count);
			return guardianList [randomGuardian];
		}

		return null;

	}

	#endregion

	#region RegistrableInGameplayController implementation	

	public void UnregisterInGameplayController (InGamePlayNotifiable inGamePlayController)
	{
		// Removes this controller from the list owned by InGameController.
		app.controller.InGameController.inGameplayControllers.Remove (inGamePlayController);
	}

	public void AddToInGameplayControllerList (RegistrableInGameplayController controller)
	{
		// Creates the shared list if no controller has created it yet.
		if (app.controller.InGameController.inGameplayControllers == null) {
			app.controller.InGameController.inGameplayControllers = new List<InGamePlayNotifiable> ();
		}

		app.controller.InGameController.inGameplayControllers.Add ((InGamePlayNotifiable)controller);
	}
	#endregion
	#region Coroutines	


	/// <summary>
	/// Polls once per frame until app is assigned, then registers; doing so earlier would
	/// dereference a null app.
	/// </summary>
	IEnumerator WaitForMVCApplication ()
	{
		while (app == null) {
			yield return new WaitForEndOfFrame ();
		}
		AddToInGameplayControllerList (this);
		app.mvcStart += MVCStart;
	}

	IEnumerator GuardiansResultCoroutine ()
	{
		yield return new WaitForSeconds (5.2f);
		GuardiansManager ();

	}


	#endregion
}
