/*
 * Runs the roulette wheel during play. It tracks spins left, spends one per spin, gates the spin
 * button, and turns the slice the wheel lands on into notifications for other controllers. A spin
 * starts from roulette.spin. While the wheel decelerates, the Wish, MoreSpins and Guardian slices
 * are announced together with player.Move; when it stops, the gold slices are announced and wish,
 * guardian or extra-spin effects play. Entering a checkpoint raises one gold slice's value and
 * saves it. It registers itself in the shared notification list once app exists.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class RouletteController : MVCElement, InGamePlayNotifiable , RegistrableInGameplayController
{
	public RouletteView rouletteView;
	public RouletteModel rouletteModel;


	#region delegates

	/// <summary>
	/// UpgradeRoulette sets this on every call, so the handler runs once per upgrade.
	/// </summary>
	event Action rouletteUpgradeDelegate;

	#endregion
	// Use this for initialization
	void OnEnable ()
	{
		StartCoroutine (WaitForMVCApplication ());
	}

	void OnDisable ()
	{
		if (app != null)
			UnregisterInGameplayController (this);
	}
		

	/// <summary>
	/// The check at start can already send Out.Spins when spinsLeft is zero or below, which
	/// disables the wheel.
	/// </summary>
	public void MVCStart()
	{
		isOutOfSpins ();
	}
	#region Scene references

	/// <summary>
	/// Copies the wheel, spin button, moon animation and FX references from the HUD into the model
	/// and view; the spin, button and animation code here dereferences them.
	/// </summary>
	public void GetSceneReferences(){
		rouletteModel.rouletteReference = app.hudObjectReferences.rouletteReference;
		rouletteModel.spinRouletteButton = app.hudObjectReferences.RouletteButton;
		rouletteView.moonSpineAnimation = app.hudObjectReferences.moonSpine;
		rouletteView.rouletteFX = app.hudObjectReferences.rouletteFXManager;
	}

	#endregion

	#region InGameNotifiable

	/// <summary>
	/// Dispatches by action string, and actions not listed are ignored. Result actions pass the
	/// landed SliceComponent as target.
	/// </summary>
	public void OnInGamePlayNotification (string action, Object target, params object[] data)
	{
		switch (action) {

		
		// After data loads, checks the spin count and refreshes the moon and upper HUD.
		case "jsonDataFilled":
			isOutOfSpins ();
			StartCoroutine (UpdateWishHudLeaveCheckpoint ());
			break;

		#region Roulette

		case "roulette.spin":
			RouletteSpinAction ();		
			Debug.Log ("is ready interstitial: " + TalroDor.Ads.AdsManager.instance.IsReadyInterstitial ());
			break;

		// Gold results go out first, then the slice-specific effects, then spinsPerSession grows
		// by one.
		case "roulette.Stopped":
			RouletteResultNotification (target);
			RouletteStoppedActions ();

			break;

		// Non-gold slices are announced while the wheel is still slowing, and the player starts
		// moving at the same time.
		case "roulette.Decelerating":
			RouletteResultNotificationCrate (target);
			app.InGamePlayNotify ("player.Move");
			break;



		case "roulette.Disable.Button":
			DisableRouletteButton ();
			break;

		case "roulette.Enable.Button":
			// This is the gated variant. roulette.Enable below skips CanEnableRoulette but still
			// passes through the checks in EnableRouletteRoutine.
			if(CanEnableRoulette()){
				EnableRouletteButton ();
			}

			break;

		case "roulette.Enable":
			rouletteView.RouletteDisabler (false);
			EnableRouletteButton ();
			break;

		case "roulette.Disable":
			rouletteView.RouletteDisabler (true);
			DisableRouletteButton ();
			break;

		case "MoreSpins.Result":
			// Spins are added 5.5 seconds later by MoreSpinsResultCoroutine.
			StartCoroutine (MoreSpinsResultCoroutine (target));
			break;

		case "player.Entered.Checkpoint":
			UpgradeRoulette ();
			break;

		#endregion


		#region Spins

		case "battleApproaching":
			BattleApproaching ();
			break;

		case "Spins.Fill":
			SpinFill ();
			break;

		case "Out.Spins":
			OutOfSpins ();
			break;
			
		#endregion		

		#region Player Movement

			case "player.Stopped":				
				isOutOfSpins ();
				break;
			

		#endregion


			#region Battle Logic


			case "move.roulette.out":
				MoveRouletteOutOffScreen ();
				break;

			case "move.roulette.in":
				MoveRouletteIntoScreen ();
				break;

			// Win, time-out and startBattle all clear the flag that BattleApproaching sets.
			case "playerWin":
				rouletteModel.isBattleAproaching = false;
				break;

			case "timeOut":
				rouletteModel.isBattleAproaching = false;
				break;

			#endregion


		#region Save Data

		case "save.player.stopped":
			// Stores the count as it is; the counter goes up only when the wheel stops.
			PlayerPrefsManager.StoreIntInMemory ("spinsPerSession", rouletteModel.spinsPerSession);
			break;

		#endregion



		case "startBattle":			
			app.model.rouletteModel.isBattleAproaching = false;
			break;
		}



	}



	#endregion

	/// <summary>
	/// True only when more than one step remains to the next checkpoint, no battle is approaching,
	/// and the next step is not a tutorial spot. Example: a distanceUntilNextCheckpoint of 1
	/// returns false whatever the rest holds.
	/// </summary>
	bool CanEnableRoulette(){
		return (app.model.WorldModel.distanceUntilNextCheckpoint > 1 && 
			!app.model.rouletteModel.isBattleAproaching && 
			!app.model.WorldModel.IsTutorialSpot(app.model.WorldModel.playerDistanceTravelledInCheckpoint + 1));
	}

	/// <summary>
	/// Mirror of OutOfSpins: enables the wheel and hides the watch-ad button and its arrow FX.
	/// </summary>
	public void SpinFill()
	{		
		app.InGamePlayNotify ("roulette.Enable");

		app.hudObjectReferences.spinTimerHUDManager.watchAdButton.Deactivate();
		app.hudObjectReferences.spinTimerHUDManager.arrowFX.Deactivate();
	}

	/// <summary>
	/// Counts how often the player ran out, starting from 0 when the key is absent, so the first
	/// time logs 1 to Firebase Analytics. It then disables the wheel and shows the watch-ad button.
	/// </summary>
	public void OutOfSpins()
	{	
		int numberOfTimesOutOfSpins = 0;
		if (PlayerPrefsManager.Exists ("numberOfOutOfSpins", Files.inMemoryFile)) {
			numberOfTimesOutOfSpins = PlayerPrefsManager.GetIntInMemory ("numberOfOutOfSpins");
		}

		numberOfTimesOutOfSpins++;
		Firebase.Analytics.FirebaseAnalytics.LogEvent("roulette", "outOfSpins", numberOfTimesOutOfSpins);
		PlayerPrefsManager.StoreIntInMemory("numberOfOutOfSpins", numberOfTimesOutOfSpins);
		
		app.InGamePlayNotify ("roulette.Disable");

		app.hudObjectReferences.spinTimerHUDManager.watchAdButton.Activate();
		app.hudObjectReferences.spinTimerHUDManager.arrowFX.Activate();
	}

	/// <summary>
	/// With no spins left, only the Out.Spins notification from the check goes out. Otherwise the
	/// spin starts before the count is lowered, so spinsLeft 3 becomes 2 and is stored.
	/// </summary>
	void RouletteSpinAction(){
		
		if (!isOutOfSpins ()) {
			rouletteView.rouletteFX.PlayFX ("spin");
			rouletteModel.rouletteReference.Spin ();

			SoundManagerModel.instance.PlaySoundEffect ("RouletteSpin");

			SubtractSpins ();
			SetSpinsLeftHUDText ();
			app.hudObjectReferences.shopsHUDManager.DisableAllShops ();
			app.model.InGameplayModel.IncreasePiggyBankSpin ();			
			rouletteView.rouletteFX.PlayFX ("jackpotValueIncrease");



			RouletteSystem.SetFutureSpins ();
		}
	}

	/// <summary>
	/// Only the first call sets the flag and plays the warning sound; repeats do nothing until a
	/// battle end clears it.
	/// </summary>
	void BattleApproaching(){
		if (!rouletteModel.isBattleAproaching) {
			rouletteModel.isBattleAproaching = true;
			SoundManagerModel.instance.PlaySoundEffect ("PrepareForBattle");
		}
	}

	/// <summary>
	/// This is not a pure check. At spinsLeft 0 or below, every call sends Out.Spins, which this
	/// controller handles in OutOfSpins by raising the out-of-spins counter and disabling the
	/// wheel.
	/// </summary>
	bool isOutOfSpins(){
		bool result = false;

		if (rouletteModel.spinsLeft > 0) {
			result = false;
		} else {
			app.InGamePlayNotify ("Out.Spins");
			result = true;

		}	
	
		return result;
	
	}
	#region Roulette Flow

	void RouletteStoppedActions(){
		AfterRouletteStopActions ();
		rouletteModel.spinsPerSession++;
	}

	void LogRouletteSpunEvent ()
	{
	}


	/// <summary>
	/// Keys on the wheel's currentSlice. Wish gets the delayed HUD update, while Guardian and
	/// MoreSpins only play sound and FX here, since their results went out during deceleration.
	/// Other slices do nothing here.
	/// </summary>
	public void AfterRouletteStopActions(){

		switch (app.model.rouletteModel.rouletteReference.currentSlice) {


		case "Wish":
			StartCoroutine (UpdateWishHud ());
			break;

		case "Guardian":
			SoundManagerModel.instance.PlaySoundEffect ("RouletteGuardian");
			rouletteView.rouletteFX.PlayFX ("guardian");
			break;

		case "MoreSpins":
			SoundManagerModel.instance.PlaySoundEffect ("RouletteMoreSpins");
			rouletteView.rouletteFX.PlayFX ("moreSpins");
			break;


		}

	}

	/// <summary>
	/// Example: with 3 wishes the sound RouletteWish3 plays, and none plays at 0. After 2.5 seconds
	/// the moon updates. If wishes are full, whishes.full is sent, which the player controller
	/// turns into a piggy bank payout, and the wish count resets to 0.
	/// </summary>
	IEnumerator UpdateWishHud(){
		int _currentWhishes = app.model.rouletteModel.currentWhishes;
		rouletteView.rouletteFX.PlayFX ("wish");

		if (_currentWhishes > 0) {
			SoundManagerModel.instance.PlaySoundEffect ("RouletteWish" + _currentWhishes);
		}

		yield return new WaitForSeconds (2.5f);
		UpdateMoonHUD ();
		if (app.model.rouletteModel.AreWishesFull ()) {
			app.InGamePlayNotify ("whishes.full");
			rouletteView.rouletteFX.PlayFX ("jackpotWin");
			rouletteModel.currentWhishes = 0;
		}

		app.hudObjectReferences.upperHUDManager.UpdateHUD ();
	}

	/// <summary>
	/// Same moon and upper HUD refresh, but with no sound, FX or wait.
	/// </summary>
	IEnumerator UpdateWishHudLeaveCheckpoint(){
		int _currentWhishes = app.model.rouletteModel.currentWhishes;
		UpdateMoonHUD ();
		app.hudObjectReferences.upperHUDManager.UpdateHUD ();



		yield return null;
	}

	void UpdateMoonHUD(){
		rouletteView.ChangeMoonAnimation ();
	}


	/// <summary>
	/// Maps Gold1 to Gold5 onto the matching result action, FX and sound, passing the slice so the
	/// receiver can read its value. Any other name sends nothing, but the stardust animation and
	/// wallet text refresh still run.
	/// </summary>
	void RouletteResultNotification(Object sliceComponentObject){
		SliceComponent slice = (SliceComponent)sliceComponentObject;
		string sliceName = slice.sliceData.sliceName;
		app.hudObjectReferences.shopsHUDManager.WinStartdustAnimation ();

		switch (sliceName) {
		case "Gold1":
			app.InGamePlayNotify ("Gold1.Result", slice);
			rouletteView.rouletteFX.PlayFX ("gold1");
			SoundManagerModel.instance.PlaySoundEffect ("RouletteGold1");
			break;

		case "Gold2":
			app.InGamePlayNotify ("Gold2.Result", slice);
			rouletteView.rouletteFX.PlayFX ("gold2");
			SoundManagerModel.instance.PlaySoundEffect ("RouletteGold2");
			break;

		case "Gold3":
			app.InGamePlayNotify ("Gold3.Result", slice);
			rouletteView.rouletteFX.PlayFX ("gold3");
			SoundManagerModel.instance.PlaySoundEffect ("RouletteGold3");
			break;

		case "Gold4":
			app.InGamePlayNotify ("Gold4.Result", slice);
			rouletteView.rouletteFX.PlayFX ("gold4");
			SoundManagerModel.instance.PlaySoundEffect ("RouletteGold4");
			break;

		case "Gold5":
			app.InGamePlayNotify ("Gold5.Result", slice);
			rouletteView.rouletteFX.PlayFX ("gold5");
			SoundManagerModel.instance.PlaySoundEffect ("RouletteGold5");
			break;

		case "jsonDataReady":
			break;
		default:
			break;
		}

		app.hudObjectReferences.shopsHUDManager.UpdateWalletTextValue ();

	}

	/// <summary>
	/// Covers the three non-gold slices; only MoreSpins passes the slice, which carries its spin
	/// amount.
	/// </summary>
	void RouletteResultNotificationCrate(Object sliceComponentObject){
		SliceComponent slice = (SliceComponent)sliceComponentObject;
		string sliceName = slice.sliceData.sliceName;


		switch (sliceName) {
		case "Wish":
			app.InGamePlayNotify ("Wish.Result");
			break;

		case "MoreSpins":
			
			app.InGamePlayNotify ("MoreSpins.Result", slice);

			break;

		case "Guardian":
			app.InGamePlayNotify ("Guardians.Result");
			break;

		}


	}

	/// <summary>
	/// Adds the slice's spin amount, stores the new count in the spins file and updates the HUD,
	/// then asks for save.player.stopped and save.to.disk.
	/// </summary>
	void MoreSpinsAction(Object sliceObject){
		SliceComponent slice = (SliceComponent)sliceObject;
		int amount = slice.sliceData.sliceIntValue;
		AddSpins (amount);
		PlayerPrefsManager.StoreIntInMemory ("currentNumberOfSpins", rouletteModel.spinsLeft, Files.SpinsInfo);
		SetSpinsLeftHUDText ();

		app.InGamePlayNotify ("save.player.stopped");
		app.InGamePlayNotify ("save.to.disk");
	}

	/// <summary>
	/// Clamps at rouletteMaxSpins. Example: with a max of 10 and 8 left, adding 5 exceeds the room
	/// of 2, so spinsLeft becomes 10; adding 2 also gives 10, and adding 1 gives 9.
	/// </summary>
	void AddSpins(int amount){

		int maxNumberOfSpinsToAdd = rouletteModel.rouletteMaxSpins - rouletteModel.spinsLeft;

		if (amount > maxNumberOfSpinsToAdd) {
			rouletteModel.spinsLeft = rouletteModel.rouletteMaxSpins;
		} else {
			rouletteModel.spinsLeft += amount;
		}
	}

	void SubtractSpins(){
	
		rouletteModel.spinsLeft--;
		PlayerPrefsManager.StoreInt ("currentNumberOfSpins", app.model.rouletteModel.spinsLeft);
	}



	public void SetSpinsLeftHUDText(){
		app.hudObjectReferences.spinsLeftText.text = rouletteModel.spinsLeft.ToString ();
	}

	/// <summary>
	/// Gray tint and no interaction; EnableRouletteRoutine restores the white tint.
	/// </summary>
	void DisableRouletteButton(){

		rouletteModel.spinRouletteButton.interactable = false;

		rouletteModel.spinRouletteButton.GetComponent<Image> ().color = Color.gray;
	}



	/// <summary>
	/// Enabling always goes through the coroutine, so the shop and battle checks run after the
	/// delay.
	/// </summary>
	void EnableRouletteButton(float enableDelayTimer = 0f){
		StartCoroutine (EnableRouletteRoutine (enableDelayTimer));
	



	}

	#endregion
	#region Upgrade Roulette

	/// <summary>
	/// The slice follows the checkpoint number in a cycle of five: checkpoint 1 upgrades Gold1, 5
	/// upgrades Gold5, 6 upgrades Gold1 again and 7 upgrades Gold2. The increment comes from the
	/// first entry of rouletteValueGoldIncrement for that tier. The wheel turns to the slice with
	/// RouletteUpgradeAnimate as the callback.
	/// </summary>
	public void UpgradeRoulette(){

		rouletteView.rouletteFX.PlayFX ("upgrade");
		SoundManagerModel.instance.PlaySoundEffect ("RouletteUpgrade");

		rouletteUpgradeDelegate = RouletteUpgradeAnimate;
		int rouletteSliceSelector = (app.model.WorldModel.currentCheckPoint - 1) % 5;
		rouletteSliceSelector += 1;

		string sliceToUpgrade = "Gold" + rouletteSliceSelector;
		int addedValue = 0;

		switch (rouletteSliceSelector) {
		case 1:
			addedValue = app.model.InGameplayModel.jsonData.gameData.rouletteValueGoldIncrement[0].goldTier1;
			break;
		case 2:
			addedValue = app.model.InGameplayModel.jsonData.gameData.rouletteValueGoldIncrement[0].goldTier2;
			break;
		case 3:
			addedValue = app.model.InGameplayModel.jsonData.gameData.rouletteValueGoldIncrement[0].goldTier3;
			break;
		case 4:
			addedValue = app.model.InGameplayModel.jsonData.gameData.rouletteValueGoldIncrement[0].goldTier4;
			break;
		case 5:
			addedValue = app.model.InGameplayModel.jsonData.gameData.rouletteValueGoldIncrement[0].goldTier5;
			break;
		}

		SliceComponent slice = rouletteModel.rouletteReference.GetSliceByName (sliceToUpgrade);
		slice.AddSliceValue (addedValue);

		rouletteView.GoToSlice (slice, rouletteUpgradeDelegate);
		// Keeps the text field in step with the raised int value; RouletteUpgradeAnimate displays
		// this text.
		slice.sliceData.sliceTextValue = slice.sliceData.sliceIntValue.ToString ();
	}

	/// <summary>
	/// Finds the slice again with the same formula, so currentCheckPoint must not change between
	/// UpgradeRoulette and this callback.
	/// </summary>
	void RouletteUpgradeAnimate(){

		int rouletteSliceSelector = (app.model.WorldModel.currentCheckPoint - 1) % 5;
		rouletteSliceSelector += 1;

		string sliceToUpgrade = "Gold" + rouletteSliceSelector;
		SliceComponent slice = rouletteModel.rouletteReference.GetSliceByName (sliceToUpgrade);

		rouletteView.RouletteUpgradeAnimation (slice.gameObject);
		SaveRouletteData (slice);
		slice.ChangeSliceStringValue (slice.sliceData.sliceTextValue);
	}

	/// <summary>
	/// Keyed by slice name, so each gold tier keeps its own saved value; the SaveGame file is then
	/// written.
	/// </summary>
	void SaveRouletteData(SliceComponent slice){
		PlayerPrefsManager.StoreIntInMemory (slice.GetSliceName (), slice.GetSliceIntValue (), Files.SaveGame);
		PlayerPrefsManager.SaveAllInFile (Files.SaveGame);
	}
	#endregion
	#region Coroutines	

	/// <summary>
	/// Enables only when no shop panel is open and either no battle is approaching or the battle
	/// has ended; otherwise the button keeps its state.
	/// </summary>
	IEnumerator EnableRouletteRoutine(float delay){
		yield return new WaitForSeconds (delay);

		if (!IsAnyShopOpen ()) {
			if ((rouletteModel.isBattleAproaching && app.model.WorldModel.battleEnded) || !rouletteModel.isBattleAproaching) {
				rouletteModel.spinRouletteButton.interactable = true;
				rouletteModel.spinRouletteButton.GetComponent<Image> ().color = Color.white;
			}
		}


		yield return null;
	}

	IEnumerator MoreSpinsResultCoroutine(Object target){
		yield return new WaitForSeconds (5.5f);
		MoreSpinsAction(target);
	}

	/// <summary>
	/// Counts as open when either the guardian panel or the wallet is open.
	/// </summary>
	bool IsAnyShopOpen(){
		bool guardianPanelOpen = app.hudObjectReferences.guardianHUDmanager.isOpen;
		bool walletOpen = app.hudObjectReferences.shopsHUDManager.wallet.isOpen;
		if (guardianPanelOpen || walletOpen) {
			return true;
		} else {
			return false;

		}


	}

	#endregion
	#region RegistrableInGameplayController implementation	

	public void UnregisterInGameplayController (InGamePlayNotifiable inGamePlayController)
	{
		app.controller.InGameController.inGameplayControllers.Remove (inGamePlayController);
	}

	public void AddToInGameplayControllerList (RegistrableInGameplayController controller)
	{
		if (app.controller.InGameController.inGameplayControllers == null) {
			app.controller.InGameController.inGameplayControllers = new List<InGamePlayNotifiable> ();
		}

		app.controller.InGameController.inGameplayControllers.Add ((InGamePlayNotifiable)controller);
	}
	#endregion

	/// <summary>
	/// Polls each frame until app is set, then registers and subscribes MVCStart.
	/// </summary>
	IEnumerator WaitForMVCApplication ()
	{
		while (app == null) {
			yield return new WaitForEndOfFrame ();
		}
		AddToInGameplayControllerList (this);
		app.mvcStart += MVCStart;
	}

	#region Roulette Visual Animations

		/// <summary>
		/// The wheel and the spin button slide down and off screen together; MoveRouletteIntoScreen
		/// moves both back with EnterScreen.
		/// </summary>
		public void MoveRouletteOutOffScreen(){
			UIMovementAnimator rouletteMovementAnimator = rouletteModel.rouletteReference.GetComponent<UIMovementAnimator>();
			UIMovementAnimator spinButtonMovementAnimator = rouletteModel.spinRouletteButton.GetComponent<UIMovementAnimator>();

			rouletteMovementAnimator.direction = Direction.Down;
			rouletteMovementAnimator.animationType = UIAnimationType.ExitScreen;

			rouletteMovementAnimator.StartUIMovement ();


			spinButtonMovementAnimator.direction = Direction.Down;
			spinButtonMovementAnimator.animationType = UIAnimationType.ExitScreen;

			spinButtonMovementAnimator.StartUIMovement ();

		}

		public void MoveRouletteIntoScreen(){
			UIMovementAnimator rouletteMovementAnimator = rouletteModel.rouletteReference.GetComponent<UIMovementAnimator>();
			UIMovementAnimator spinButtonMovementAnimator = rouletteModel.spinRouletteButton.GetComponent<UIMovementAnimator>();

			rouletteMovementAnimator.direction = Direction.Down;
			rouletteMovementAnimator.animationType = UIAnimationType.EnterScreen;

			rouletteMovementAnimator.StartUIMovement ();


			spinButtonMovementAnimator.direction = Direction.Down;
			spinButtonMovementAnimator.animationType = UIAnimationType.EnterScreen;

			spinButtonMovementAnimator.StartUIMovement ();


		}
			





	#endregion



}
