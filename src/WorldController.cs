/*
 * Drives the world side of a run: the checkpoint marker's position, the battle spots ahead of the
 * player, background movement and saving. Once the app exists, it registers in the in-game
 * notification list and subscribes MVCStart. A roulette deceleration starts the movement
 * coroutines. Each player stop shortens the distance to the checkpoint and may schedule getReady
 * one second later at a battle spot. Reaching the checkpoint stops movement and announces
 * player.Reached.Checkpoint. Leaving a checkpoint copies that stage's battle positions into the
 * world model, and each getReady removes the first one.
 */
using UnityEngine;
using System.Collections;
using SmartLocalization;

public class WorldController : MVCElement, InGamePlayNotifiable, RegistrableInGameplayController
{
    public WorldModel worldModel;

    public WorldView worldView;

    /// <summary>
    /// This component's own list. The add and remove methods below act on InGameController's list,
    /// not on this one.
    /// </summary>
    public System.Collections.Generic.List<InGamePlayNotifiable> inGameplayControllers = new System.Collections.Generic.List<InGamePlayNotifiable>();

    #region UNITY METHODS

    private void OnEnable()
    {
        StartCoroutine(WaitForMVCApplication());
    }

    private void OnDisable()
    {
        // Needs app because the shared list is reached through it.
        if (app != null)
            UnregisterInGameplayController(this);
    }

    #endregion

    #region MAIN METHODS

    public void MVCStart()
    {
        JobsSetup();
    }


    /// <summary>
    /// Uses currentCheckPoint as a 1-based index into the stage arrays, so checkpoint 1 reads
    /// element 0. The title is the stage number, a newline, then the localized stage name; number
    /// "2" and name "Mall" give "2\nMall".
    /// </summary>
    public void SetLevelTitle()
    {
        string levelName = app.model.InGameplayModel.jsonData.gameData.stageName[worldModel.currentCheckPoint - 1];
        // stageName holds a localization key, which is turned into display text here.
        string finalTitle = LanguageManager.Instance.GetTextValue(levelName);

        var levelNumber = app.model.InGameplayModel.jsonData.gameData.stageNumber[worldModel.currentCheckPoint - 1];

        string levelNumberAndTitle = levelNumber;

        levelNumberAndTitle += "\n" + finalTitle;

        app.hudObjectReferences.SetLevelTitleText(levelNumberAndTitle);
    }

    private void JobsSetup()
    {
       
    }

    public void OnInGamePlayNotification(string action, Object target, params object[] data)
    {
        switch (action)
        {
            // USE THIS NOTIFACTION TO SOLVE EVENTS THAT CAN HAPPEN GLOBALLY INSIDE THE APP // EX INPUT SAVE ETC
            case "jsonDataFilled":
                break;
            // The background is set and ordered before GenerateCheckPoint measures a background
            // sprite to place the checkpoint.
            case "generate.CheckPoint":
                worldView.SetBackGroundVisual();
                worldView.OrderBackGround();
                GenerateCheckPoint();
                break;
            // Stores the game state as an int in memory for the Player file, then queues this
            // stage's battles.
            case "leave.checkpoint":
                worldModel.isOnCheckpoint = false;
                app.gameState = GameStates.Checkpoint;
                PlayerPrefsManager.StoreIntInMemory(Basics.gameState.ToString(), ((int)app.gameState), Files.Player);
                GenerateBattlesFromCheckpoint();
                break;
            case "roulette.spin":
                break;
            case "roulette.Decelerating":
                MovePlayer();
                break;
            case "Guardians.Result":
                break;
            case "Wish.Result":
                app.model.rouletteModel.currentWhishes++;
                break;
            case "MoreSpins.Result":
                break;
            case "player.Walked.Block":

                worldModel.playerBlocks++; 
                worldModel.playerTotalDistanceTravelled++;
                break;
            // Removes the first battle position, so each getReady uses up one entry in list order.
            case "getReady":
                worldView.SetBattleFogPlaying(true);
                worldModel.checkPointBattlePositions.RemoveAt(0);
                break;
            case "endBattle":
                worldView.SetBattleFogPlaying(false);
                break;
            case "exit.checkpoint":
                GenerateBattlesFromCheckpoint();
                break;
            // Both saves are sent right after the stop is handled: first the world model is saved,
            // then all files are written.
            case "player.Stopped":
                PlayerStoppedActions();
                app.InGamePlayNotify("save.player.stopped");
                app.InGamePlayNotify("save.to.disk");
                break;
            case "save.to.disk":                
                PlayerPrefsManager.SaveAllInFiles();
                break;
            case "save.player.stopped":
                worldModel.SaveData();
                break;
            case "save.end.battle":              
                worldModel.SaveData();
                break;
            case "check.for.battle.on.start.game":
                CheckForBattleOnStartGame();
                break;
            default:

                break;
        }
    }

    /// <summary>
    /// Appends every battle position of the current stage, indexed by currentCheckPoint - 1, and
    /// marks the list as populated. The list is not cleared first, so each call adds that stage's
    /// entries again. Both leave.checkpoint and exit.checkpoint call it.
    /// </summary>
    void GenerateBattlesFromCheckpoint()
    {
        for (int i = 0; i < app.model.InGameplayModel.jsonData.gameData.stageBattles[app.model.WorldModel.currentCheckPoint - 1].Count; i++)
        {
            app.model.WorldModel.checkPointBattlePositions.Add(app.model.InGameplayModel.jsonData.gameData.stageBattles[app.model.WorldModel.currentCheckPoint - 1][i]);
        }
        app.model.WorldModel.checkpointBattlesAlreadyPopulated = true;
    }

    /// <summary>
    /// The distance counters change first, so the battle and checkpoint checks below run against
    /// the updated distance. A battle spot and reaching the checkpoint can both occur on the same
    /// stop.
    /// </summary>
    void PlayerStoppedActions()
    {
        worldModel.distanceUntilNextCheckpoint--;
        worldModel.playerDistanceTravelledInCheckpoint++;
        if (worldModel.IsBattleSpot())
        {
            this.ExecuteDelayed(GetReadyForBattle, 1f);
        }
        HasReachedCheckPoint();
    }

    void CheckForBattleOnStartGame()
    {
        if (worldModel.IsBattleSpot())
        {
            this.ExecuteDelayed(GetReadyForBattle, 1f);
        }
    }

    void GetReadyForBattle()
    {
        app.InGamePlayNotify("getReady");
    }

    /// <summary>
    /// Places the checkpoint marker along x. It uses one background-sprite width per block, times
    /// the remaining distance times walkDistancePerSpin, plus width / 4.8. With width 4.8, 10 left
    /// and 1 per spin: 4.8 * 10 + 1 = 49. The y position is kept.
    /// </summary>
    public void GenerateCheckPoint()
    {
        float offsetBackGround = worldModel.bgSpritesOverlapAmount;
        // The width comes from the middle supermarket piece's bounds, so that renderer must be
        // assigned in the view.
        float sizeBackGroundSprite = worldView.bgBuildingScenePieces[(int)BackGroundScenePieces.MiddleSupermarket].bounds.size.x;
        float toAdjustPosition = sizeBackGroundSprite / 4.8f;
        float toGetStepPosition = sizeBackGroundSprite * (worldModel.distanceUntilNextCheckpoint * app.model.PlayerModel.walkDistancePerSpin);
        toGetStepPosition += toAdjustPosition;
        worldView.checkpoint.transform.localPosition = new Vector2(toGetStepPosition, worldView.checkpoint.transform.localPosition.y);
      
        
    }

    public void StartMovementCoroutines()
    {
        StartCoroutine(worldView.MoveBackGround());
        StartCoroutine(worldView.MoveCheckPoint());
    }

    /// <summary>
    /// Stops each coroutine handle stored in stageMovementJobs. A null list means nothing is
    /// stopped.
    /// </summary>
    public void StopMovementCoroutines()
    {
        int sizeOfBackGroundMovingJobLoop = 0;
        if (app.model.WorldModel.stageMovementJobs != null)
        {
            sizeOfBackGroundMovingJobLoop = app.model.WorldModel.stageMovementJobs.Count;
        }

        for (int i = 0; i < sizeOfBackGroundMovingJobLoop; i++)
        {
            StopCoroutine(app.model.WorldModel.stageMovementJobs[i]);
        }
    }

    void MovePlayer()
    {       
        StartMovementCoroutines();
    }

    /// <summary>
    /// Returns true, stops movement and announces the checkpoint once the remaining distance is
    /// zero or below, such as after the stop that takes it from 1 to 0.
    /// </summary>
    bool HasReachedCheckPoint()
    {
        if (worldModel.distanceUntilNextCheckpoint <= 0)
        {
            Debug.LogWarning("REACHED CHECKPOINT");
            StopMovementCoroutines();
            EnterCheckPoint();
            return true;
        }
        return false;
    }

    void EnterCheckPoint()
    {
        app.InGamePlayNotify("player.Reached.Checkpoint");
    }

    /// <summary>
    /// Resets the position, adds 100 to the remaining distance and advances the index. Stage
    /// lookups using currentCheckPoint - 1 then read the next stage.
    /// </summary>
    void CalculateNextCheckPointInfo()
    {
        worldModel.playerCurrentPosition = 0;
        worldModel.distanceUntilNextCheckpoint += 100;
        worldModel.currentCheckPoint++;
    }

    void KillWave()
    {

    }

    #region In Gameplay Controller

    public void UnregisterInGameplayController(InGamePlayNotifiable inGamePlayController)
    {
        app.controller.InGameController.inGameplayControllers.Remove(inGamePlayController);
    }

    /// <summary>
    /// Creates the shared list if it is null, then adds the controller without checking for an
    /// entry already there.
    /// </summary>
    public void AddToInGameplayControllerList(RegistrableInGameplayController controller)
    {
        if (app.controller.InGameController.inGameplayControllers == null)
        {
            app.controller.InGameController.inGameplayControllers = new System.Collections.Generic.List<InGamePlayNotifiable>();
        }
        app.controller.InGameController.inGameplayControllers.Add(controller);
    }

    #endregion

    void Update()
    {      
    }

    /// <summary>
    /// Waits to the end of each frame until app is set, then registers and subscribes. MVCStart
    /// then runs JobsSetup.
    /// </summary>
    private IEnumerator WaitForMVCApplication()
    {
        while (app == null)
        {
            yield return new WaitForEndOfFrame();
        }
        AddToInGameplayControllerList(this);
        app.mvcStart += MVCStart;
    }

    #endregion
}
