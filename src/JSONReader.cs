/*
 * Loads a JSON settings file from the StreamingAssets folder with a WWW coroutine and parses it
 * into a DifficultySettings object held in gameData. When parsing finishes it raises
 * "jsonDataReady" through app.InGamePlayNotify. The Populate methods then copy values into
 * app.model and the camera manager, mixing parsed gameData with values saved through
 * PlayerPrefsManager. Most of them read gameData, so a load coroutine must finish before they run.
 * The nested classes at the end are the typed shapes the parser fills, and jsonString and gameData
 * are the state that loading, parsing and populating share.
 */
using UnityEngine;
using System.Collections;
using System;
using LgOctEngine.CoreClasses;
using System.Collections.Generic;

/// <summary>
/// Holds the raw JSON text and the parsed settings. Several methods read or write app.model, so one
/// instance is tied to one MVCApplication passed in at construction.
/// </summary>
public class JSONReader
{
	/// <summary>
	/// Raw text from the last successful download. It is replaced only when a request returns no
	/// error, and ParseJSONDifficultySettings parses whatever it holds at that moment.
	/// </summary>
	public string jsonString; //the json string variable
	//the reference to the app
	
	public MVCApplication app;

	//constructor
	public JSONReader (MVCApplication app)
	{
		// Handle to app, so I don't have to say MVCApplication.Instance every time
		this.app = app;
	}

	//this function gets the specific path for Android and iPad
	public string GetStreamingAssetsFile (string filename)
	{
		
		// Returns only the StreamingAssets folder followed by a slash, whatever filename is
		// passed. The load coroutines build their own full path.
		return Application.streamingAssetsPath + "/";
	}
	
	/// <summary>
	/// Coroutine that loads and parses the settings once, then serves the cached result. It must be
	/// run through StartCoroutine so that the yield can wait for the download.
	/// </summary>
	public IEnumerator GetJSONData (JSONFiles file)
	{
		// gameData doubles as the "already loaded" flag. The first call downloads and parses. Any
		// later call skips the download and only raises the ready event.
		if (gameData == null) {
			//reads the JSON file
			string fileString = "gameData";
			// Both branches pick the same base name, so every JSONFiles value currently loads
			// gameData.json.
			if (file == JSONFiles.difficultySettings)
				fileString = "gameData";
			
			
			string path = GetStreamingAssetsFile (fileString + ".json");
			// StreamingAssets is read through WWW rather than file IO because on Android that
			// folder sits inside the packaged app and cannot be opened as a plain file.
			WWW data = new WWW (Application.streamingAssetsPath + "/" + fileString + ".json");
			
			//restart loop, until data is available
			yield return data;
			
			//check for errors 
			if (string.IsNullOrEmpty (data.error)) {
				// On success the downloaded text replaces jsonString before the parse below reads
				// it.
				jsonString = (data.text); //if all is good, then read and store the text
			} else {
				// On failure the error is only logged, jsonString keeps its earlier value (null on
				// a first load), and parsing still runs on that value.
				Debug.Log ("error reading json: " + data.error);
			}
			
			//calls the function to start parsing all the JSON strings
			ParseJSONDifficultySettings ();
			
			// Landing.OnJsonDataRead is called only while the Loading scene is current. In any other scene
			// the "jsonDataReady" event raised inside the parse is the only signal.
			if(app.scenesManager.currentScene == Scenes.Loading){ 
				// Landing is located by searching the loaded scene rather than through a stored
				// reference.
				Landing _landing = MonoBehaviour.FindObjectOfType<Landing>();
				_landing.OnJsonDataRead();
			}
		} else {
			// The settings were parsed earlier, so listeners get the same event without a second
			// download or parse.
			app.InGamePlayNotify ("jsonDataReady");
		}
		
	}

	/// <summary>
	/// Like GetJSONData, but it always downloads and re-parses, so gameData is rebuilt even if
	/// already set. A failed request is not logged and makes no Landing call. Only the event raised
	/// inside the parse signals completion.
	/// </summary>
	public IEnumerator GetJSONDataInCheckpoint (JSONFiles file)
	{
		//reads the JSON file
		string fileString = "gameData";
		if (file == JSONFiles.difficultySettings)
			fileString = "gameData";

		string path = GetStreamingAssetsFile (fileString + ".json");
		WWW data = new WWW (Application.streamingAssetsPath + "/" + fileString + ".json");

		//restart loop, until data is available
		yield return data;

		// A failed request leaves jsonString as it was, so the parse below re-reads the previous
		// text.
		if (string.IsNullOrEmpty (data.error)) {
			jsonString = (data.text);
		}

		ParseJSONDifficultySettings ();
	}

	//just to check on the loop
	void accessData (JSONObject obj)
	{
		// Recursive debug walk that logs every key and leaf value of a parsed tree, depth first.
		switch (obj.type) {
		case JSONObject.Type.OBJECT:
			
			// For OBJECT nodes, keys[i] names the child stored at list[i], so both lists are
			// walked with one index.
			for (int i = 0; i < obj.list.Count; i++) {
				string key = obj.keys [i];
				JSONObject j = obj.list [i];
				Debug.Log ("key: " + key);
				accessData (j);
			}
			break;
			
		// Array elements have no keys, so only their values are recursed into.
		case JSONObject.Type.ARRAY:
			
			foreach (JSONObject j in obj.list) {
				accessData (j);
			}
			break;
			
		case JSONObject.Type.STRING:
			
			Debug.Log ("string: " + obj.str);
			break;
			
		case JSONObject.Type.NUMBER:
			Debug.Log ("number: " + obj.n);
			break;
			
		case JSONObject.Type.BOOL:
			Debug.Log ("bool: " + obj.b);
			break;
			
		case JSONObject.Type.NULL:
			Debug.Log ("NULL");
			break;                
		}
	}
	
	//read the string and send to specifc JSON classes
	public DifficultySettings gameData;

	/// <summary>
	/// Parses jsonString into gameData, then fills each typed field by looking up its JSON key.
	/// gameData must be assigned first, because every Convert helper below reads from gameData
	/// itself. The method ends by raising "jsonDataReady", so listeners see fully populated
	/// settings.
	/// </summary>
	public void ParseJSONDifficultySettings ()
	{

		//data is loaded, do what you must

		gameData = LgJsonNode.CreateFromJsonString <DifficultySettings> (jsonString);

		// Scalar ints are read with 0 passed as the fallback value for the key.
		gameData.initialSpins =  ConvertIntField("initial_spins");
		gameData.jackpotAddPerSpin =  ConvertIntField("jackpot_addPerSpin");
		gameData.jackpotAddPerBattle =  ConvertIntField("jackpot_addPerBattle");

		gameData.guardianSummonCost =  ConvertIntField("guardian_summon_cost");
		gameData.guardianRechargeCost =  ConvertIntField("guardian_recharge_cost");
		gameData.guardianAmmo =  ConvertIntField("guardian_ammo");

		// Each roulette helper returns a one-element list. Callers such as PopulateRouletteNewGame
		// read entry [0].
		gameData.rouletteChance = ConvertJsonArrayToListSliceChance("roulette_chance"); ;
		gameData.rouletteValueGoldBase = ConvertJsonArrayToListRouletteValueGoldBase("roulette_valueGoldBase");
		gameData.rouletteValueGoldIncrement = ConvertJsonArrayToListRouletteValueGoldIncrement("roulette_valueGoldIncrement");

		// Stage lists are indexed by checkpoint minus one in PopulateCheckPoints and
		// PopulateCheckpoint, so for example checkpoint 1 uses element 0.
		gameData.stageNumber = ConvertJsonArrayToList<string>("stage_number");
		gameData.stageName = ConvertJsonArrayToList<string>("stage_name");
		gameData.spinsToPass = ConvertJsonArrayToList<int>("stage_spinsToPass");
		
		// In the JSON, each stage's battles are a comma-separated string, such as "3,7,12", which
		// ConvertJsonArrayToListOfList turns into [3, 7, 12].
		gameData.stageBattles = ConvertJsonArrayToListOfList("stage_battles");
		
		gameData.stageCurseStart = ConvertJsonArrayToList<int>("stage_curseStart");
		gameData.stageCurseRandom = ConvertJsonArrayToList<int>("stage_curseRandom");
		
		
		gameData.stageEnemyPowerStart = ConvertJsonArrayToList<int>("stage_enemyPowerStart");
		gameData.stageEnemyPowerRandom = ConvertJsonArrayToList<int>("stage_enemyPowerRandom");



		// Guardian 1, 2 and 3 lists are indexed by guardian level. SetGuardianAttack uses the
		// Power lists for yellow, blue and green respectively.
		gameData.guardian1Name = ConvertJsonArrayToList<string>("guardian_1_name");
		
		gameData.guardian1Unlock = ConvertJsonArrayToList<int>("guardian_1_unlock");
		gameData.guardian1FruitsToUpgrade = ConvertJsonArrayToList<int>("guardian_1_fruitsToUpgrade");
		gameData.guardian1FruitCost = ConvertJsonArrayToList<int>("guardian_1_fruitCost");
		gameData.guardian1Power = ConvertJsonArrayToList<int>("guardian_1_power");
		
		gameData.guardian2Name = ConvertJsonArrayToList<string>("guardian_2_name");
		
		gameData.guardian2Unlock = ConvertJsonArrayToList<int>("guardian_2_unlock");
		gameData.guardian2FruitsToUpgrade = ConvertJsonArrayToList<int>("guardian_2_fruitsToUpgrade");
		gameData.guardian2FruitCost = ConvertJsonArrayToList<int>("guardian_2_fruitCost");
		gameData.guardian2Power = ConvertJsonArrayToList<int>("guardian_2_power");
		
		gameData.guardian3Name = ConvertJsonArrayToList<string>("guardian_3_name");
		
		gameData.guardian3Unlock = ConvertJsonArrayToList<int>("guardian_3_unlock");
		gameData.guardian3FruitsToUpgrade = ConvertJsonArrayToList<int>("guardian_3_fruitsToUpgrade");
		gameData.guardian3FruitCost = ConvertJsonArrayToList<int>("guardian_3_fruitCost");
		gameData.guardian3Power = ConvertJsonArrayToList<int>("guardian_3_power");


		// These camera lists are handed to the camera manager by PopulateCamera.
		gameData.cameraWhenToUpdate = ConvertJsonArrayToList<float>("cameraWhenToUpdate");
		gameData.cameraZoom = ConvertJsonArrayToList<float>("cameraZoom");
		gameData.cameraXPosition = ConvertJsonArrayToList<float>("cameraXPosition");
		gameData.cameraYPosition = ConvertJsonArrayToList<float>("cameraYPosition");
		gameData.cameraZPosition = ConvertJsonArrayToList<float>("cameraZPosition");
		
		// Scalar floats are read with 0.0f passed as the fallback value.
		gameData.enemyStartOffset = ConvertFloatField ("enemyStartOffset");
		gameData.enemyPositionPerHP = ConvertFloatField ("enemyPositionPerHP");

		gameData.gameplayCameraZoom = ConvertFloatField("gameplayCameraZoom");
		gameData.gameplayCameraXPosition = ConvertFloatField("gameplayCameraXPosition");
		gameData.gameplayCameraYPosition = ConvertFloatField("gameplayCameraYPosition");
		gameData.gameplayCameraZPosition = ConvertFloatField("gameplayCameraZPosition");
		
		gameData.checkpointCameraZoom = ConvertFloatField("checkpointCameraZoom");
		gameData.checkpointCameraXPosition = ConvertFloatField("checkpointCameraXPosition");
		gameData.checkpointCameraYPosition = ConvertFloatField("checkpointCameraYPosition");
		gameData.checkpointCameraZPosition = ConvertFloatField("checkpointCameraZPosition");

		// iOS notification text is a single string read with "field not found" as its fallback,
		// while the Android variants below are lists.
		gameData.notificationReturniOS = ConvertStringField("notification_return_ios");
		gameData.notificationSpinsiOS = ConvertStringField("notification_spins_ios");

		gameData.notificationReturnAndroid = ConvertJsonArrayToList<string>("notification_return_android");
		gameData.notificationSpinsAndroid = ConvertJsonArrayToList<string>("notification_spins_android");
		//notify
		app.InGamePlayNotify("jsonDataReady");

		
	}
	
	//--------------------------------------------------------------
	//     methods to populate model data
	//--------------------------------------------------------------

	public void PopulatePlayerModel(){
		
		// Player data is loaded only when the saved coin key exists in the encrypted model file.
		// Otherwise PlayerModel is left as it is.
		if (PlayerPrefsManager.Exists (PlayerModelSave.PlayerCurrentCoins.ToString(), Files.MVCModelData_Encrypted)) {
			app.model.PlayerModel.LoadData();
		} 

	}
	/// <summary>
	/// Resets the attack, guardians and survival progressions to level 0. No other player field is
	/// touched.
	/// </summary>
	public void PopulatePlayerModelGameOver(){
	
		app.model.PlayerModel.AttackProgression.CurrentLevel = 0;
		app.model.PlayerModel.GuardiansProgression.CurrentLevel = 0;
		app.model.PlayerModel.SurvivalProgression.CurrentLevel = 0;

		
	}
	/// <summary>
	/// Restores guardians from the keys saved with a "LastCheckpoint" suffix, mirroring
	/// PopulateGuardians, which reads the unsuffixed keys.
	/// </summary>
	public void PopulateGuardiansLastCheckpoint(){
		// Each colour's availability flag decides below whether that colour's slot is restored at
		// all.
		app.model.GuardiansModel.IsGuardiansAvailable  = PlayerPrefsManager.GetBoolInMemory (GuardiansModelSave.guardiansAvailable.ToString() + "LastCheckpoint",Files.SaveGame);
		bool isGuardianAvailableBlue = PlayerPrefsManager.GetBoolInMemory (GuardiansModelSave.guardiansName.ToString() + GuardiansColors.blue.ToString() + "LastCheckpoint",Files.SaveGame);
		bool isGuardianAvailableYellow = PlayerPrefsManager.GetBoolInMemory (GuardiansModelSave.guardiansName.ToString() + GuardiansColors.yellow.ToString() + "LastCheckpoint",Files.SaveGame);
		bool isGuardianAvailableGreen = PlayerPrefsManager.GetBoolInMemory (GuardiansModelSave.guardiansName.ToString() + GuardiansColors.green.ToString() + "LastCheckpoint",Files.SaveGame);
		// Levels are restored before the per-guardian restore, because SetGuardianAttack copies
		// each colour's progression object into the Guardians slot.
		SetGuardiansLevels();
		// Colours are processed blue, yellow, green. If two colours saved the same slot index, the
		// later one overwrites the earlier.
		TryToPopulateGuardianLastCheckpoint (isGuardianAvailableBlue, GuardiansColors.blue);
		TryToPopulateGuardianLastCheckpoint (isGuardianAvailableYellow, GuardiansColors.yellow);
		TryToPopulateGuardianLastCheckpoint (isGuardianAvailableGreen, GuardiansColors.green);
	}
	/// <summary>
	/// Writes each colour object's progression level from the regular save. Both the normal and the
	/// checkpoint restore call it before any slot is filled.
	/// </summary>
	private void SetGuardiansLevels(){
		// These keys have no "LastCheckpoint" suffix, so levels come from the regular save
		// even on a checkpoint restore.
		app.model.GuardiansModel.yellowGuardian.progression.CurrentLevel = PlayerPrefsManager.GetIntInMemory (GuardiansModelSave.guardiansLevel.ToString() + GuardiansColors.yellow, Files.SaveGame);
		
		// Adding the enum to the string uses the enum's name, so this key matches the one
		// SetGuardianAttack builds with an explicit ToString().
		app.model.GuardiansModel.blueGuardian.progression.CurrentLevel = PlayerPrefsManager.GetIntInMemory (GuardiansModelSave.guardiansLevel.ToString() + GuardiansColors.blue, Files.SaveGame);
		
		app.model.GuardiansModel.greenGuardian.progression.CurrentLevel = PlayerPrefsManager.GetIntInMemory (GuardiansModelSave.guardiansLevel.ToString() + GuardiansColors.green, Files.SaveGame);
	}
	/// <summary>
	/// Fills one Guardians slot from checkpoint keys. A colour flagged unavailable leaves every
	/// slot untouched.
	/// </summary>
	public void TryToPopulateGuardianLastCheckpoint(bool isGuardianAvailable, GuardiansColors guardianColor){
		
		if (isGuardianAvailable) {
			// The saved index picks which Guardians slot this colour occupies, so it must be a
			// valid position in that collection.
			int index = PlayerPrefsManager.GetIntInMemory (GuardiansModelSave.guardiansIndex.ToString() + guardianColor.ToString() + "LastCheckpoint", Files.SaveGame);
			
			app.model.GuardiansModel.Guardians [index].guardianColor = guardianColor;
			app.model.GuardiansModel.Guardians [index].ammo = PlayerPrefsManager.GetIntInMemory (GuardiansModelSave.guardiansAmmo.ToString() + guardianColor.ToString() + "LastCheckpoint", Files.SaveGame);
			// SetGuardianAttack reads the regular-save level and computes attackDamage from it.
			// That damage is replaced two lines below.
			SetGuardianAttack (guardianColor, index);
			// After SetGuardianAttack, so the checkpoint level lands on the shared progression.
			app.model.GuardiansModel.Guardians [index].progression.CurrentLevel = PlayerPrefsManager.GetIntInMemory (GuardiansModelSave.guardiansLevel.ToString() + guardianColor.ToString() + "LastCheckpoint", Files.SaveGame);
			// Damage is recomputed after the checkpoint level is written, so it matches that level
			// rather than the one SetGuardianAttack used.
			app.model.GuardiansModel.Guardians [index].attackDamage = app.model.GuardiansModel.GetGuardianAttackPower (guardianColor);
		} 
		
		
	}
	/// <summary>
	/// Restores guardians from the regular save. Unlike the checkpoint variant, it also restores
	/// damageTurn, isEnabled and guardianNumber. The optional callback runs only after all three
	/// colours are processed.
	/// </summary>
	public void PopulateGuardians(Action action = null){
	
		app.model.GuardiansModel.IsGuardiansAvailable = PlayerPrefsManager.GetBoolInMemory ("isGuardiansAvailable", Files.SaveGame);
		bool isGuardianAvailableBlue = PlayerPrefsManager.GetBoolInMemory (GuardiansModelSave.guardiansName.ToString() + GuardiansColors.blue.ToString(), Files.SaveGame);
		bool isGuardianAvailableYellow = PlayerPrefsManager.GetBoolInMemory (GuardiansModelSave.guardiansName.ToString() + GuardiansColors.yellow.ToString(), Files.SaveGame);
		bool isGuardianAvailableGreen = PlayerPrefsManager.GetBoolInMemory (GuardiansModelSave.guardiansName.ToString() + GuardiansColors.green.ToString(), Files.SaveGame);
		SetGuardiansLevels();
		TryToPopulateGuardian (isGuardianAvailableBlue, GuardiansColors.blue);
		TryToPopulateGuardian (isGuardianAvailableYellow, GuardiansColors.yellow);
		TryToPopulateGuardian (isGuardianAvailableGreen, GuardiansColors.green);
		if (action != null)
			action.Invoke ();

		
		
	}
	/// <summary>
	/// Fills the saved slot for one colour with its ammo, damage per turn, enabled flag and number,
	/// then links its progression and attack through SetGuardianAttack.
	/// </summary>
	public void TryToPopulateGuardian(bool isGuardianAvailable, GuardiansColors guardianColor){
		
		if (isGuardianAvailable) {
			// Index of the Guardians slot saved for this colour. It must be in range for that
			// collection.
			int index = PlayerPrefsManager.GetIntInMemory (GuardiansModelSave.guardiansIndex.ToString() + guardianColor.ToString(), Files.SaveGame);
			
			app.model.GuardiansModel.Guardians [index].guardianColor = guardianColor;
			app.model.GuardiansModel.Guardians [index].ammo = PlayerPrefsManager.GetIntInMemory (GuardiansModelSave.guardiansAmmo.ToString() + guardianColor.ToString(), Files.SaveGame);
			app.model.GuardiansModel.Guardians [index].damageTurn = PlayerPrefsManager.GetIntInMemory (GuardiansModelSave.damageByTurn.ToString() + guardianColor.ToString(), Files.SaveGame);		
			app.model.GuardiansModel.Guardians [index].isEnabled = true;
			app.model.GuardiansModel.Guardians [index].guardianNumber = PlayerPrefsManager.GetIntInMemory (GuardiansModelSave.guardianNumber.ToString() + guardianColor.ToString(), Files.SaveGame);		

			SetGuardianAttack (guardianColor, index);
		} 
		
		
	}
	/// <summary>
	/// Links a Guardians slot to its colour. The slot takes the colour object's progression,
	/// attackDamage becomes the power list entry at that level, and finished values are mirrored
	/// onto the colour object. For example, a yellow slot at level 2 gets guardian1Power[2]. A
	/// colour matching no branch changes nothing.
	/// </summary>
	private void SetGuardianAttack(GuardiansColors guardianColor, int _guardianIndex){
		if (guardianColor == GuardiansColors.yellow) {
			app.model.GuardiansModel.Guardians [_guardianIndex].progression = app.model.GuardiansModel.yellowGuardian.progression;
			// Only the yellow branch re-reads the level from the save here. Blue and green rely on
			// the level SetGuardiansLevels already wrote.
			app.model.GuardiansModel.Guardians [_guardianIndex].progression.CurrentLevel = PlayerPrefsManager.GetIntInMemory (GuardiansModelSave.guardiansLevel.ToString() + guardianColor.ToString(), Files.SaveGame);	
			// The level is used directly as a list index, so a saved level must be below the
			// length of guardian1Power. The settings come from InGameplayModel's reader, not from
			// this instance's gameData.
			app.model.GuardiansModel.Guardians[_guardianIndex].attackDamage = app.model.InGameplayModel.jsonData.gameData.guardian1Power[app.model.GuardiansModel.Guardians[_guardianIndex].progression.CurrentLevel];

			app.model.GuardiansModel.yellowGuardian.ammo = app.model.GuardiansModel.Guardians[_guardianIndex].ammo; 
			app.model.GuardiansModel.yellowGuardian.damageTurn = app.model.GuardiansModel.Guardians[_guardianIndex].damageTurn; 
			app.model.GuardiansModel.yellowGuardian.progression.CurrentLevel = app.model.GuardiansModel.Guardians[_guardianIndex].progression.CurrentLevel; 
			app.model.GuardiansModel.yellowGuardian.isEnabled = true;
			app.model.GuardiansModel.yellowGuardian.guardianNumber= PlayerPrefsManager.GetIntInMemory (GuardiansModelSave.guardianNumber.ToString() + guardianColor.ToString(), Files.SaveGame);		
			// The last step assigns the slot's value to the colour field, so later reads of
			// yellowGuardian see the slot's data.
			app.model.GuardiansModel.yellowGuardian = app.model.GuardiansModel.Guardians[_guardianIndex];
		} else if (guardianColor == GuardiansColors.blue) {
			app.model.GuardiansModel.Guardians [_guardianIndex].progression = app.model.GuardiansModel.blueGuardian.progression;
			// Blue uses guardian2Power, indexed by the level written earlier by
			// SetGuardiansLevels.
			app.model.GuardiansModel.Guardians [_guardianIndex].attackDamage = app.model.InGameplayModel.jsonData.gameData.guardian2Power[app.model.GuardiansModel.Guardians[_guardianIndex].progression.CurrentLevel];
			app.model.GuardiansModel.blueGuardian.progression = app.model.GuardiansModel.blueGuardian.progression;			
			app.model.GuardiansModel.blueGuardian.ammo = app.model.GuardiansModel.Guardians[_guardianIndex].ammo; 
			app.model.GuardiansModel.blueGuardian.damageTurn = app.model.GuardiansModel.Guardians[_guardianIndex].damageTurn; 
			app.model.GuardiansModel.blueGuardian.progression.CurrentLevel = app.model.GuardiansModel.Guardians[_guardianIndex].progression.CurrentLevel; 
			app.model.GuardiansModel.blueGuardian.isEnabled = true;
			app.model.GuardiansModel.blueGuardian.guardianNumber = PlayerPrefsManager.GetIntInMemory (GuardiansModelSave.guardianNumber.ToString() + guardianColor.ToString(), Files.SaveGame);		
			app.model.GuardiansModel.blueGuardian = app.model.GuardiansModel.Guardians[_guardianIndex];
		} else if (guardianColor == GuardiansColors.green) {
			app.model.GuardiansModel.Guardians [_guardianIndex].progression = app.model.GuardiansModel.greenGuardian.progression;
			// Green uses guardian3Power, and its level must likewise be below that list's length.
			app.model.GuardiansModel.Guardians [_guardianIndex].attackDamage = app.model.InGameplayModel.jsonData.gameData.guardian3Power[app.model.GuardiansModel.Guardians[_guardianIndex].progression.CurrentLevel];	
			app.model.GuardiansModel.greenGuardian.progression = app.model.GuardiansModel.greenGuardian.progression; 			
			app.model.GuardiansModel.greenGuardian.ammo = app.model.GuardiansModel.Guardians[_guardianIndex].ammo; 
			app.model.GuardiansModel.greenGuardian.damageTurn = app.model.GuardiansModel.Guardians[_guardianIndex].damageTurn; 
			app.model.GuardiansModel.greenGuardian.progression.CurrentLevel = app.model.GuardiansModel.Guardians[_guardianIndex].progression.CurrentLevel; 
			app.model.GuardiansModel.greenGuardian.isEnabled = true;
			app.model.GuardiansModel.greenGuardian.guardianNumber = PlayerPrefsManager.GetIntInMemory (GuardiansModelSave.guardianNumber.ToString() + guardianColor.ToString(), Files.SaveGame);		
			app.model.GuardiansModel.greenGuardian = app.model.GuardiansModel.Guardians[_guardianIndex];
		}
	}
	/// <summary>
	/// Hands the parsed camera lists to the camera manager. Lists are reference types, so the
	/// manager and gameData share the same list instances.
	/// </summary>
	public void PopulateCamera(){
		
		app.inGameObjectReferences.cameraManager.xPositionList = gameData.cameraXPosition;
		app.inGameObjectReferences.cameraManager.yPositionList = gameData.cameraYPosition;
		app.inGameObjectReferences.cameraManager.zPositionList = gameData.cameraZPosition;

		app.inGameObjectReferences.cameraManager.whenToUpdateList = gameData.cameraWhenToUpdate;
		app.inGameObjectReferences.cameraManager.zoomsList = gameData.cameraZoom;
	}
	/// <summary>
	/// The presence of a "Gold1" value in SaveGame decides between restoring saved gold values and
	/// using the JSON defaults.
	/// </summary>
	public void PopulateRoulette(){

		if(PlayerPrefsManager.Exists ("Gold1", Files.SaveGame)){
			PopulateRouletteFromSave();
		}
		else {
			PopulateRouletteNewGame();
		}
		
	}

	/// <summary>
	/// Starts the roulette from JSON tier 0. Gold chances and values come from entry [0], and Wish
	/// and MoreSpins use their 0 variants.
	/// </summary>
	public void PopulateRouletteNewGame(){
		PopulateSlice("Gold1", gameData.rouletteChance[0].goldTier1,gameData.rouletteValueGoldBase[0].goldTier1);
		PopulateSlice("Gold2", gameData.rouletteChance[0].goldTier2,gameData.rouletteValueGoldBase[0].goldTier2);
		PopulateSlice("Gold3", gameData.rouletteChance[0].goldTier3,gameData.rouletteValueGoldBase[0].goldTier3);
		PopulateSlice("Gold4", gameData.rouletteChance[0].goldTier4,gameData.rouletteValueGoldBase[0].goldTier4);
		PopulateSlice("Gold5", gameData.rouletteChance[0].goldTier5,gameData.rouletteValueGoldBase[0].goldTier5);

		app.model.rouletteModel.rouletteReference.ChangeSliceChance("Wish",gameData.rouletteChance[0].wish0);
		// The Guardian slice has zero chance in a new game.
		app.model.rouletteModel.rouletteReference.ChangeSliceChance("Guardian",0);
		app.model.rouletteModel.rouletteReference.ChangeSliceChance("MoreSpins",gameData.rouletteChance[0].moreSpins0);
		
		

	}
	/// <summary>
	/// Gold chances still come from JSON, but each gold value is taken from the save, so earlier
	/// growth of slice values is kept.
	/// </summary>
	public void PopulateRouletteFromSave(){

		PopulateSlice("Gold1", gameData.rouletteChance[0].goldTier1,PlayerPrefsManager.GetIntInMemory ("Gold1",Files.SaveGame));
		PopulateSlice("Gold2", gameData.rouletteChance[0].goldTier2,PlayerPrefsManager.GetIntInMemory ("Gold2",Files.SaveGame));
		PopulateSlice("Gold3", gameData.rouletteChance[0].goldTier3,PlayerPrefsManager.GetIntInMemory ("Gold3",Files.SaveGame));
		PopulateSlice("Gold4", gameData.rouletteChance[0].goldTier4,PlayerPrefsManager.GetIntInMemory ("Gold4",Files.SaveGame));
		PopulateSlice("Gold5", gameData.rouletteChance[0].goldTier5,PlayerPrefsManager.GetIntInMemory ("Gold5",Files.SaveGame));

		app.model.rouletteModel.rouletteReference.ChangeSliceChance("Wish",gameData.rouletteChance[0].wish0);

		// The Guardian slice gets its JSON chance only past the first checkpoint. A saved
		// checkpoint of 1 gives 0, while 2 gives guardians0.
		if(PlayerPrefsManager.GetIntInMemory(WorldModelSave.currentCheckpoint.ToString(), Files.BasePlayerPref) >1)
		app.model.rouletteModel.rouletteReference.ChangeSliceChance("Guardian",gameData.rouletteChance[0].guardians0);
		else
			app.model.rouletteModel.rouletteReference.ChangeSliceChance("Guardian",0);

		app.model.rouletteModel.rouletteReference.ChangeSliceChance("MoreSpins",gameData.rouletteChance[0].moreSpins0);
		
		
		
	}
	/// <summary>
	/// Restores gold values and the Wish, Guardian and MoreSpins chances from "LastCheckpoint"
	/// keys, while gold chances still come from JSON.
	/// </summary>
	public void PopulateRouletteLastCheckpoint(){
		// PopulateSlice also stores each restored value under the plain GoldN key, so the
		// checkpoint values become the current saved values.
		PopulateSlice("Gold1", gameData.rouletteChance[0].goldTier1,PlayerPrefsManager.GetIntInMemory ("Gold1ValueLastCheckpoint",Files.SaveGame));
		PopulateSlice("Gold2", gameData.rouletteChance[0].goldTier2,PlayerPrefsManager.GetIntInMemory ("Gold2ValueLastCheckpoint",Files.SaveGame));
		PopulateSlice("Gold3", gameData.rouletteChance[0].goldTier3,PlayerPrefsManager.GetIntInMemory ("Gold3ValueLastCheckpoint",Files.SaveGame));
		PopulateSlice("Gold4", gameData.rouletteChance[0].goldTier4,PlayerPrefsManager.GetIntInMemory ("Gold4ValueLastCheckpoint",Files.SaveGame));
		PopulateSlice("Gold5", gameData.rouletteChance[0].goldTier5,PlayerPrefsManager.GetIntInMemory ("Gold5ValueLastCheckpoint",Files.SaveGame));
		
		app.model.rouletteModel.rouletteReference.ChangeSliceChance("Wish",PlayerPrefsManager.GetIntInMemory ("WishValueLastCheckpoint",Files.SaveGame));
		app.model.rouletteModel.rouletteReference.ChangeSliceChance("Guardian",PlayerPrefsManager.GetIntInMemory ("GuardiansValueLastCheckpoint",Files.SaveGame));
		
		app.model.rouletteModel.rouletteReference.ChangeSliceChance("MoreSpins",PlayerPrefsManager.GetIntInMemory ("MoreSpinsValueLastCheckpoint",Files.SaveGame));
	}
	
	/// <summary>
	/// Sets the current checkpoint, then either loads saved world progress or starts the stage
	/// fresh from JSON.
	/// </summary>
	public void PopulateCheckPoints(){
		app.model.WorldModel.currentCheckPoint = PlayerPrefsManager.GetIntInMemory (WorldModelSave.currentCheckpoint.ToString(), Files.BasePlayerPref);
		// A stored 0 is treated as checkpoint 1. Stage lists are indexed by checkpoint minus one,
		// so 0 would give index -1.
		if (app.model.WorldModel.currentCheckPoint == 0)
			app.model.WorldModel.currentCheckPoint = 1; 
		
		// Saved world data is loaded only when it exists and battle positions have not already
		// been filled.
		if (PlayerPrefsManager.Exists (WorldModelSave.currentCheckPoint.ToString(), Files.playerData) && app.model.WorldModel.checkpointBattlesAlreadyPopulated == false) {
			app.model.WorldModel.LoadData();	
			app.model.WorldModel.checkpointBattlesAlreadyPopulated = false;


		} else {
			app.model.WorldModel.playerTotalDistanceTravelled = 0;
			// Example: at checkpoint 3 the distance is spinsToPass[2] and the battles come from
			// stageBattles[2].
			app.model.WorldModel.distanceUntilNextCheckpoint = gameData.spinsToPass[app.model.WorldModel.currentCheckPoint-1];
			// Battles are copied into a new list, so removing positions during play does not alter
			// gameData.stageBattles.
			app.model.WorldModel.checkPointBattlePositions = new List<int>();			
			for (int i=0; i< gameData.stageBattles[app.model.WorldModel.currentCheckPoint -1].Count; i++ )
				app.model.WorldModel.checkPointBattlePositions.Add(gameData.stageBattles[app.model.WorldModel.currentCheckPoint-1][i]);
		}

	}
	/// <summary>
	/// Resets the battle positions and distance for the current checkpoint. Unlike
	/// PopulateCheckPoints, it assigns the gameData list itself, so changes to
	/// checkPointBattlePositions also change that stage entry in gameData.
	/// </summary>
	public void PopulateCheckpoint(){
		app.model.WorldModel.checkPointBattlePositions = gameData.stageBattles[app.model.WorldModel.currentCheckPoint -1];	
		app.model.WorldModel.distanceUntilNextCheckpoint = gameData.spinsToPass[app.model.WorldModel.currentCheckPoint-1];
	}
	
	/// <summary>
	/// Applies a slice's value and chance to the roulette, in that argument order, and stores the
	/// value in SaveGame under the slice's name. That is the key PopulateRoulette checks and
	/// PopulateRouletteFromSave reads.
	/// </summary>
	public void PopulateSlice(string sliceName,int sliceChance,int sliceValue  ){
		app.model.rouletteModel.rouletteReference.ChangeSliceValue(sliceName, sliceValue,sliceChance);
		PlayerPrefsManager.StoreIntInMemory (sliceName, sliceValue, Files.SaveGame);
	}


	//fetches the JSON values for the first "array"
	public List<ChanceWeapon> ConvertJsonArrayToListComplex (string fieldName)
	{
		//make a list of the complex class
		List<ChanceWeapon> output = new List<ChanceWeapon> ();
		// Returns a one-element list whose ChanceWeapon is filled from the weapon1 to weapon3 ints
		// of the chanceWeapon object.
		LgJsonNode json = gameData.GetNode<ChanceWeapon>("chanceWeapon");
		LgJsonDictionary jsonDictionary = gameData.GetNode<ChanceWeapon>("chanceWeapon");
		//if i was really smart I would do recursion instead of using the grossly hard coded for loop below. However, I am not, so this is here is the code to do that...
		
		for (int i=0; i < 1; i++) {
			
			output.Add (new ChanceWeapon ());
						output [i].weapon1 =  ConvertIntField(jsonDictionary, "weapon1");
			output [i].weapon2 =  ConvertIntField(jsonDictionary, "weapon2");
			output [i].weapon3 =  ConvertIntField(jsonDictionary, "weapon3");
			

		}
		//return the completed list
		return output;
	}
	/// <summary>
	/// Returns a list holding exactly one RouletteChance, filled from the roulette_chance object.
	/// Its level field is left at its default.
	/// </summary>
	public List<RouletteChance> ConvertJsonArrayToListSliceChance (string fieldName)
	{
		//make a list of the complex class
		List<RouletteChance> output = new List<RouletteChance> ();
		LgJsonNode json = gameData.GetNode<RouletteChance>("roulette_chance");
		LgJsonDictionary jsonDictionary = gameData.GetNode<RouletteChance>("roulette_chance");
		//if i was really smart I would do recursion instead of using the grossly hard coded for loop below. However, I am not, so this is here is the code to do that...
		
		for (int i=0; i < 1; i++) {
			
			output.Add (new RouletteChance ());
			// Each int is read from the nested roulette_chance object rather than from the top
			// level, with 0 passed as the fallback.
			output [i].goldTier1 =  ConvertIntField(jsonDictionary, "goldTier1");
			output [i].goldTier2 =  ConvertIntField(jsonDictionary, "goldTier2");
			output [i].goldTier3 =  ConvertIntField(jsonDictionary, "goldTier3");
			output [i].goldTier4 =  ConvertIntField(jsonDictionary, "goldTier4");
			output [i].goldTier5 =  ConvertIntField(jsonDictionary, "goldTier5");
			output [i].wish0 =  ConvertIntField(jsonDictionary, "wish0");
			output [i].wish1 =  ConvertIntField(jsonDictionary, "wish1");
			output [i].wish2 =  ConvertIntField(jsonDictionary, "wish2");
			output [i].guardians0 =  ConvertIntField(jsonDictionary, "guardians0");
			output [i].guardians1 =  ConvertIntField(jsonDictionary, "guardians1");
			output [i].guardians2 =  ConvertIntField(jsonDictionary, "guardians2");
			output [i].moreSpins0 =  ConvertIntField(jsonDictionary, "moreSpins0");
			output [i].moreSpins1 =  ConvertIntField(jsonDictionary, "moreSpins1");
			output [i].moreSpins2 =  ConvertIntField(jsonDictionary, "moreSpins2");
			
		}
		//return the completed list
		return output;
	}
	/// <summary>
	/// Returns a list holding exactly one RouletteValueGoldBase, built from the five gold tier ints
	/// of roulette_valueGoldBase.
	/// </summary>
	public List<RouletteValueGoldBase> ConvertJsonArrayToListRouletteValueGoldBase (string fieldName)
	{
		//make a list of the complex class
		List<RouletteValueGoldBase> output = new List<RouletteValueGoldBase> ();
		LgJsonNode json = gameData.GetNode<RouletteValueGoldBase>("roulette_valueGoldBase");
		LgJsonDictionary jsonDictionary = gameData.GetNode<RouletteValueGoldBase>("roulette_valueGoldBase");
		//if i was really smart I would do recursion instead of using the grossly hard coded for loop below. However, I am not, so this is here is the code to do that...
		
		for (int i=0; i < 1; i++) {
			
			output.Add (new RouletteValueGoldBase ());
			output [i].goldTier1 =  ConvertIntField(jsonDictionary, "goldTier1");
			output [i].goldTier2 =  ConvertIntField(jsonDictionary, "goldTier2");
			output [i].goldTier3 =  ConvertIntField(jsonDictionary, "goldTier3");
			output [i].goldTier4 =  ConvertIntField(jsonDictionary, "goldTier4");
			output [i].goldTier5 =  ConvertIntField(jsonDictionary, "goldTier5");

			
		}
		//return the completed list
		return output;
	}
	/// <summary>
	/// Returns a list holding exactly one RouletteValueGoldIncrement, built from the five gold tier
	/// ints of roulette_valueGoldIncrement.
	/// </summary>
	public List<RouletteValueGoldIncrement> ConvertJsonArrayToListRouletteValueGoldIncrement (string fieldName)
	{
		//make a list of the complex class
		List<RouletteValueGoldIncrement> output = new List<RouletteValueGoldIncrement> ();
		LgJsonNode json = gameData.GetNode<RouletteValueGoldIncrement>("roulette_valueGoldIncrement");
		LgJsonDictionary jsonDictionary = gameData.GetNode<RouletteValueGoldIncrement>("roulette_valueGoldIncrement");
		//if i was really smart I would do recursion instead of using the grossly hard coded for loop below. However, I am not, so this is here is the code to do that...
		
		for (int i=0; i < 1; i++) {
			
			output.Add (new RouletteValueGoldIncrement ());
			output [i].goldTier1 =  ConvertIntField(jsonDictionary, "goldTier1");
			output [i].goldTier2 =  ConvertIntField(jsonDictionary, "goldTier2");
			output [i].goldTier3 =  ConvertIntField(jsonDictionary, "goldTier3");
			output [i].goldTier4 =  ConvertIntField(jsonDictionary, "goldTier4");
			output [i].goldTier5 =  ConvertIntField(jsonDictionary, "goldTier5");
			
			
		}
		//return the completed list
		return output;
	}

	
	/// <summary>
	/// Copies a top-level JSON array of gameData, element by element, into a new List&lt;T&gt;. The
	/// result does not share storage with the JSON node.
	/// </summary>
	public List <T> ConvertJsonArrayToList <T > (string fieldName)
	{
		LgJsonArray<T> json =  gameData.GetNode <LgJsonArray<T>> (fieldName);
		List<T> list = new List <T>();
		for(int i = 0;i < json.Count; i++)
		{
			list.Add(json[i]);
		}
		return list;
	}

	/// <summary>
	/// Turns an array of comma-separated strings into a list of int lists, for example ["3,7",
	/// "12"] becomes [[3, 7], [12]]. Convert.ToInt32 accepts surrounding spaces, but it throws
	/// FormatException on an empty or non-numeric piece such as the one a trailing comma leaves.
	/// </summary>
	public List<List<int>>ConvertJsonArrayToListOfList(string fieldName){

		List<string> sourceStringList = ConvertJsonArrayToList<string> (fieldName);
		List<List<int>> destinationListOfIntList = new List<List<int>>();
		for (int i = 0; i<sourceStringList.Count; i++) {
			string[] splitString = sourceStringList[i].Split(',');
			List<int> intList = new List<int>();
			for(int j =0; j<splitString.Length;j++){
				intList.Add(Convert.ToInt32(splitString[j]));
			}
			destinationListOfIntList.Add(intList);

		}
		return destinationListOfIntList;
		
	}
	

		
	//--------------------------------------------------------------
	//     general methods that fetch the JSON values
	//--------------------------------------------------------------

	public float ConvertFloatField (string fieldName)
	{
		// The top-level helpers read keys directly from gameData, so they are valid only after
		// CreateFromJsonString has assigned it.
		float outputField = gameData.GetValue (fieldName, 0.0f);
		return outputField;
	}
	
	public int ConvertIntField (string fieldName)
	{
		int outputField =  gameData.GetValue<int> (fieldName, 0);
		return outputField;
	}
	public string ConvertStringField (string fieldName)
	{
		// For missing strings the fallback passed is the text "field not found" rather than null
		// or an empty string.
		string outputField = gameData.GetValue (fieldName, "field not found");
		return outputField;
	}
	public bool ConvertBoolField (string fieldName)
	{
		bool outputField = gameData.GetValue (fieldName, false);
		return outputField;
	}
	
	/// <summary>
	/// Overloads taking a node read keys from that nested dictionary instead of from gameData's top
	/// level.
	/// </summary>
	public float ConvertFloatField (LgJsonDictionary node, string fieldName)
	{
		float outputField = node.GetValue (fieldName, 0.0f);
		return outputField;
	}
	
	public int ConvertIntField (LgJsonDictionary node, string fieldName)
	{
		int outputField = node.GetValue<int> (fieldName, 0);
		return outputField;
	}
	public List<int> ConvertIntListField (LgJsonDictionary node, string fieldName)
	{
		// For missing int lists the fallback passed is null, so callers must handle a null list.
		List<int> outputField = node.GetValue<List<int>> (fieldName, null);
		return outputField;
	}
	
	public bool ConvertBoolField (LgJsonDictionary node, string fieldName)
	{
		bool outputField = node.GetValue (fieldName, false);
		return outputField;
	}
	
	public string ConvertStringField (LgJsonDictionary node, string fieldName)
	{
		string outputField = node.GetValue (fieldName, "field not found");
		return outputField;
	}


	
	//--------------------------------------------------------------
	//     json classes defined
	//--------------------------------------------------------------

	public class DifficultySettings : LgJsonDictionary
	{
		public int initialSpins;
		public int jackpotAddPerSpin;
        public int jackpotAddPerBattle;

        public int guardianSummonCost;
		public int guardianRechargeCost;
		public int guardianAmmo;
		
		public List<RouletteChance> rouletteChance;
		public List<RouletteValueGoldBase> rouletteValueGoldBase;
		public List<RouletteValueGoldIncrement> rouletteValueGoldIncrement;

		public List<string> stageNumber;
		public List<string> stageName ;
		/// <summary>
		/// Indexed by checkpoint minus one, like the other per-stage lists.
		/// </summary>
		public List<int> spinsToPass;//number of spins to complete a stage

	    /// <summary>
	    /// One inner list of battle positions per stage, parsed from comma-separated strings.
	    /// </summary>
	    public List<List<int>> stageBattles;
		     
		public List<int> stageCurseStart;// the starting value for curse at the beginig of a stage, affecting life regen and luck
		public List<int> stageCurseRandom;//the randomness in life regen and luck
		

		public List<int> stageEnemyPowerStart;//defines the starting attack power of enemies in a stage
		public List<int> stageEnemyPowerRandom;//the randomness in enemies attack power

		

		public List<string> guardian1Name;
		public List<int> guardian1Unlock;
		public List<int> guardian1FruitsToUpgrade;
		public List<int> guardian1FruitCost;
		/// <summary>
		/// Indexed by guardian level. SetGuardianAttack uses it for yellow guardians.
		/// </summary>
		public List<int> guardian1Power;
		
		public List<string> guardian2Name;
		public List<int> guardian2Unlock;
		public List<int> guardian2FruitsToUpgrade;
		public List<int> guardian2FruitCost;
		/// <summary>
		/// Indexed by guardian level for blue guardians.
		/// </summary>
		public List<int> guardian2Power;
		
		public List<string> guardian3Name;
		public List<int> guardian3Unlock;
		public List<int> guardian3FruitsToUpgrade;
		public List<int> guardian3FruitCost;
		/// <summary>
		/// Indexed by guardian level for green guardians.
		/// </summary>
		public List<int> guardian3Power;

		public List<float> cameraWhenToUpdate;
		public List<float> cameraZoom;
		public List<float> cameraXPosition;
		public List<float> cameraYPosition;
		public List<float> cameraZPosition;
		
		public float enemyStartOffset;
		public float enemyPositionPerHP;

		public float gameplayCameraZoom;
		public float gameplayCameraXPosition;
		public float gameplayCameraYPosition;
		public float gameplayCameraZPosition;

		public float checkpointCameraZoom;
		public float checkpointCameraXPosition;
		public float checkpointCameraYPosition;
		public float checkpointCameraZPosition;

		public string notificationReturniOS;
		public string notificationSpinsiOS;
		public List<string> notificationReturnAndroid;
		public List<string> notificationSpinsAndroid;

	}

	public class ChanceWeapon : LgJsonDictionary
	{
		public int weapon1;
		public int weapon2;
		public int weapon3;
	}
	
	/// <summary>
	/// The roulette populate methods read the gold tiers and the 0 variants of wish, guardians and
	/// moreSpins.
	/// </summary>
	public class RouletteChance : LgJsonDictionary
	{
		public int goldTier1;
		public int goldTier2;
		public int goldTier3;
		public int goldTier4;
		public int goldTier5;
		public int wish0;
		public int wish1;
		public int wish2;
		public int guardians0;
		public int guardians1;
		public int guardians2;
		public int moreSpins0;
		public int moreSpins1;
		public int moreSpins2;

		/// <summary>
		/// Not set by ConvertJsonArrayToListSliceChance, so it keeps its default of 0.
		/// </summary>
		public int level;

	}
	public class RouletteValueGoldBase : LgJsonDictionary
	{
		public int goldTier1;
		public int goldTier2;
		public int goldTier3;
		public int goldTier4;
		public int goldTier5;
		
	}
	public class RouletteValueGoldIncrement : LgJsonDictionary
	{
		public int goldTier1;
		public int goldTier2;
		public int goldTier3;
		public int goldTier4;
		public int goldTier5;
		
	}
	
	public class IntClassList : LgJsonDictionary
	{
		public List<int> list0;
		public List<int> list1;
		public List<int> list2;
		public List<int> list3;
		public List<int> list4;
		public List<int> list5;
		public List<int> list6;
		public List<int> list7;
		public List<int> list8;
		public List<int> list9;
		public List<int> list10;
		public List<int> list11;
		public List<int> list12;
		public List<int> list13;
		public List<int> list14;



		
	}

	/// <summary>
	/// Has a single member, and the load coroutines map it to the gameData file.
	/// </summary>
	public enum JSONFiles
	{
		difficultySettings,
	};
}
