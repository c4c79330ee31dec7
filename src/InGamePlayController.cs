using System;
using System.Collections;
using System.Collections.Generic;
using Assets.SimpleAndroidNotifications;
using UnityEngine;

public partial class InGamePlayController : MVCElement, InGamePlayNotifiable
{
    public InGamePlayModel inGamePlayModel;

    public List<InGamePlayNotifiable> inGameplayControllers = new List<InGamePlayNotifiable>();

    private void OnEnable()
    {
        StartCoroutine(WaitForMVCApplication());
    }

    private void OnDisable()
    {
        if (app != null)
        {
            app.mvcStart -= MVCStart;
        }
    }


    public void OnApplicationPause(bool paused)
    {
        if (Utils.app != null && Utils.app.gameState != GameStates.NewGame)
        {
            RouletteSystem.FindCurrentRouletteStats();
        }
    }


    public void MVCStart()
    {
        app.ConfigLanguage();
        app.GetIngameReferences();
        if (PlayerPrefsManager.Exists(Basics.GameState.ToString(), Files.BasePlayerPref))
        {
            app.gameState = (GameStates)PlayerPrefsManager.GetIntInMemory(Basics.GameState.ToString(), Files.BasePlayerPref);
        }
        else
        {
            app.gameState = GameStates.NewGame;
        }       
       
        if (app.gameState == GameStates.NewGame)
        {
            app.model.rouletteModel.startedTime = DateTime.Now.Subtract(new TimeSpan(0, 40, 0));

            RouletteSystem.SetFutureSpinsFirstTime();
            PlayerPrefsManager.StoreIntInMemory(Basics.GameState.ToString(), (int) app.gameState, Files.BasePlayerPref);
        }



        InitiateGameplayScene();

        app.InGamePlayNotify("jsonDataFilled");
    }

    public void JSONRead()
    {
        app.model.InGameplayModel.jsonData = new JSONReader(app);

        StartCoroutine(app.model.InGameplayModel.jsonData.GetJSONData(JSONReader.JSONFiles.difficultySettings));
    }

    public void StartGameInsideCheckpoint()
    {
        app.model.InGameplayModel.jsonData = new JSONReader(app);

        StartCoroutine(app.model.InGameplayModel.jsonData.GetJSONDataInCheckpoint(JSONReader.JSONFiles.difficultySettings));

    }

    public void StartClock()
    {
        if (app.model.WorldModel.isClockStopped)
        {
            StartCoroutine(Clock());
        }
    }

    public void InitiateGameplayScene()
    {
        app.GetIngameReferences();
        app.controller.rouletteController.GetSceneReferences();

        app.model.InGameplayModel.jsonData.PopulateCamera();

        SoundManagerModel.instance.PlayBGMusic("GameplayMusic");
    }

    public bool IsNewGame()
    {
        app.gameState = (GameStates)PlayerPrefsManager.GetIntInMemory(Basics.GameState.ToString(), Files.BasePlayerPref);
        if (app.gameState == GameStates.NewGame)
        {
            return true;
        }
        return false;
    }

    public void OnInGamePlayNotification(string action, UnityEngine.Object target, params object[] data)
    {
        NotifyAllInGamePlayControllers(action, target, data);
        switch (action)
        {
            case "jsonDataReadyForCheckpoint":
                break;


            case "jsonDataReady":
                JSONDataReady();
                break;

            case "jsonDataFilled":
                JSONDataFilled();
                PlayerPrefsManager.SaveAllInFiles();
                break;

            case "move.camera.to.gameplay.position":
                SoundManagerModel.instance.PlayBGMusic("GameplayMusic");
                break;

            case "player.Stopped":
                if(!app.model.rouletteModel.isBattleAproaching && !app.model.rouletteModel.rouletteReference.isSpinning)
                    app.hudObjectReferences.shopsHUDManager.EnableAllShops();
                CheckForTutorial();
                break;

            case "reset.game":
                ResetGame();
                break;

            case "leave.checkpoint":
                LeaveCheckpoint();
                break;

            case "exit.checkpoint":
                CallExitCheckpoint();
                break;

            case "player.Reached.Checkpoint":
                PlayerReachedCheckpoint();
                break;

            case "call.store":
                app.hudObjectReferences.shopsHUDManager.OnClickWallet();
                break;

            case "getReady":
                BattleEnterSequence();
                break;

            case "battlehud.setup":
                app.hudObjectReferences.SetHUDToBattleMode();
                break;

            case "timeOut":
                BattleWinSequence();
                break;

            case "playerWin":
                BattleWinSequence();
                break;

            case "playerLose":
                BattleLoseSequence();
                break;

            case "go.CheckPoint":
                app.view.DeactivateView();
                app.scenesManager.SetNextScene(Scenes.CheckPoint);
                if (target == null)
                {
                    app.model.WorldModel.currentCheckPoint++;
                }
                app.model.WorldModel.playerDistanceTravelledInCheckpoint = 0;
                PlayerPrefsManager.StoreIntInMemory(WorldModelSave.playerDistanceTravelledInCheckpoint.ToString(), app.model.WorldModel.playerDistanceTravelledInCheckpoint, Files.BasePlayerPref);
                PlayerPrefsManager.StoreIntInMemory(WorldModelSave.currentCheckpoint.ToString(), app.model.WorldModel.currentCheckPoint, Files.BasePlayerPref);
                PlayerPrefsManager.SaveAllInFiles();
                app.scenesManager.LoadNextScene();
                if (target == null)
                {
                    app.InGamePlayNotify("set.unlocked.guardian");
                }
                break;
            
            case "save.end.battle":
                inGamePlayModel.SaveData();
                break;

            case "save.player.stopped":
                inGamePlayModel.SavePiggyBankData();
                break;
           
        }


    }
    
    private void FirebaseAnalyticsCall()
    {
        if (app.model.WorldModel.currentCheckPoint == 1)
        {
            if (PlayerPrefsManager.GetBoolInMemory("isFirstPlay", Files.BasePlayerPref))
            {
                Firebase.Analytics.FirebaseAnalytics.LogEvent("firstGameplay",
                    "reachedCheckpoint",
                    "reached");
            }
            else if (!PlayerPrefsManager.GetBoolInMemory("isFirstPlay", Files.BasePlayerPref))
            {
                Firebase.Analytics.FirebaseAnalytics.LogEvent("firstGameplay",
                    "reachedCheckpoint",
                    "not reached");
            }
        }

        if (!PlayerPrefsManager.Exists("CurrentCheckpointFirebase", Files.BasePlayerPref))
        {
            PlayerPrefsManager.StoreIntInMemory("CurrentCheckpointFirebase", 0, Files.BasePlayerPref);
        }
        if (app.model.WorldModel.currentCheckPoint != PlayerPrefsManager.GetIntInMemory("CurrentCheckpointFirebase", Files.BasePlayerPref))
        {
            Firebase.Analytics.FirebaseAnalytics.LogEvent("checkpoint",
                "furthestReached",
                app.model.WorldModel.currentCheckPoint);


            PlayerPrefsManager.StoreIntInMemory("CurrentCheckpointFirebase", app.model.WorldModel.currentCheckPoint,
                Files.BasePlayerPref);

            PlayerPrefsManager.SaveAllInFile(Files.BasePlayerPref);

        }
    }

    private void TryToShowAd()
    {
        
        if (app.model.InGameplayModel.FightsForNextAd == app.model.InGameplayModel.FightsIntervalForAd)
        {
#if UNITY_ANDROID || UNITY_EDITOR
            TalroDor.Ads.AdsManager.instance.ShowInterstitial();
#endif
            app.model.InGameplayModel.FightsForNextAd = 0;
        }
        else
        {
            app.model.InGameplayModel.FightsForNextAd++;
        }
    }

    // THE FOLLOWING CODE IS RELATED TO NEW BATTLE SYSTEM, THATS WHAT THE EVENT HANDLERS ABOVE ARE CALLING

    private void BattleEnterSequence()
    {
        MethodSequencer battleEnterSequence = new MethodSequencer();
        battleEnterSequence.AddNotificationToQueue("roulette.Disable.Button", 0f);
        battleEnterSequence.AddNotificationToQueue("roulette.Disable", 0f);
        battleEnterSequence.AddToQueue(PlayEnterBattleSFX, 0f);
        battleEnterSequence.AddToQueue(app.hudObjectReferences.upperHUDManager.SetBattleMode,0f);
        battleEnterSequence.AddToQueue(app.hudObjectReferences.imageStripeManager.MoveStripeInOnWin, 1f);
        battleEnterSequence.AddToQueue(app.hudObjectReferences.imageStripeManager.MoveStripeOutWin, 3.3f);
        battleEnterSequence.AddNotificationToQueue("move.camera.to.fight.position", 0.2f);
        battleEnterSequence.AddToQueue(app.hudObjectReferences.PrepareHUDForBattleMode, 0.3f);
        battleEnterSequence.AddToQueue(app.hudObjectReferences.upperHUDManager.DisableNonBattleHUDS,0f);
        battleEnterSequence.AddToQueue(PlayBattleMusic,0f);
        battleEnterSequence.AddToQueue(app.hudObjectReferences.shopsHUDManager.EnableAllShops,0f);
        battleEnterSequence.StartSequence(this);
    }

    private void PlayEnterBattleSFX()
    {
        SoundManagerModel.instance.StopBGMusic();
        SoundManagerModel.instance.PlaySoundEffect("BattleStart");
    }

    private void PlayBattleMusic()
    {
        SoundManagerModel.instance.PlayBGMusic("BattleMusic");
    }

    private void BattleWinSequence()
    {
        MethodSequencer playerWins = new MethodSequencer();
        playerWins.AddNotificationToQueue("endBattle", 0f);
        playerWins.AddToQueue(app.hudObjectReferences.battleHUDManager.MoveBattleHUDOut, 1f);
        playerWins.AddToQueue(PlayEndBattleSFX);
        playerWins.AddNotificationToQueue("move.camera.to.gameplay.position", 1f);
        playerWins.AddToQueue(PlayGameplayMusic);
        playerWins.AddToQueue(app.hudObjectReferences.ChangeHUDPorpotionAndBringRouletteIn);
        playerWins.AddToQueue(app.hudObjectReferences.upperHUDManager.SetNonBattleMode);
        playerWins.AddToQueue(app.hudObjectReferences.upperHUDManager.BringUpperHUDAfterFight, 1.05f);
        playerWins.AddToQueue(app.view.enemyView.DisableEnemy);
        playerWins.StartSequence(this);
    }

    private void BattleLoseSequence()
    {
        app.model.GuardiansModel.SaveModelData();
        app.model.PlayerModel.SaveData();

        MethodSequencer playerLose = new MethodSequencer();
        playerLose.AddToQueue(app.hudObjectReferences.shopsHUDManager.SendShopsOut, 0.5f);
        playerLose.AddToQueue(app.hudObjectReferences.battleHUDManager.MoveBattleHUDOut, 0.5f);
        playerLose.AddToQueue(app.hudObjectReferences.upperHUDManager.SetNonBattleMode);
        playerLose.AddNotificationToQueue("endBattle", 0.5f);

        playerLose.AddToQueue(app.view.playerView.Lose);
        playerLose.AddNotificationToQueue("player.leave", 1f);
        playerLose.AddToQueue(app.inGameObjectReferences.cameraManager.SendCameraUp);
        playerLose.AddToQueue(SendGoToCheckPointNotificationWithParameter, 1f);
        playerLose.StartSequence(this);
    }

    private void PlayGameplayMusic()
    {
        SoundManagerModel.instance.PlayBGMusic("GameplayMusic");
    }

    private void PlayEndBattleSFX()
    {
        SoundManagerModel.instance.StopBGMusic();
        SoundManagerModel.instance.PlaySoundEffect("BattleOver");
    }

    // TUTORIAL SEQUENCE

    private void CheckForTutorial()
    {
        if (app.model.WorldModel.currentCheckPoint > 1 || !app.Tutorial)
            return;

        int counter = app.model.InGameplayModel.tutorialData.Length;

        for (int i = 0; i < counter; i++)
        {
            if (app.model.InGameplayModel.tutorialData[i].tutorialIndex ==
                app.model.WorldModel.playerDistanceTravelledInCheckpoint)
            {
                TutorialSequence(app.model.InGameplayModel.tutorialData[i].tutorial);
            }
        }
    }

    private void TutorialSequence(Tutorial tutorial)
    {
        MethodSequencer tutorialSequence = new MethodSequencer();

        app.hudObjectReferences.imageStripeManager.currentTutorial = tutorial;

        tutorialSequence.AddNotificationToQueue("roulette.Disable", 0f);
        tutorialSequence.AddToQueue(app.hudObjectReferences.shopsHUDManager.DisableAllShops);
        tutorialSequence.AddToQueue(app.hudObjectReferences.imageStripeManager.ShowTutorial, 2f);
        tutorialSequence.AddNotificationToQueue("roulette.Enable");
        tutorialSequence.AddToQueue(app.hudObjectReferences.shopsHUDManager.EnableAllShops);
        tutorialSequence.StartSequence(this);
    }

    private void PlayerReachedCheckpoint()
    {
        app.model.WorldModel.isOnCheckpoint = true;
        app.gameState = GameStates.Checkpoint;
        PlayerPrefsManager.StoreIntInMemory(Basics.GameState.ToString(), (int) app.gameState, Files.BasePlayerPref);

        FirebaseAnalyticsCall();

        app.InGamePlayNotify("save.player.stopped");
        app.InGamePlayNotify("save.to.disk");
        EnterCheckpointSequence();
    }

    private void PlayGuardianReleaseSFX()
    {
        SoundManagerModel.instance.PlaySoundEffect("GuardianRelease");
    }

    private void PlayShootCheckpointSFX()
    {
        SoundManagerModel.instance.PlaySoundEffect("PlayerAttackCheckpoint");
    }

    private void PlayExitToCheckpointSFX()
    {
        SoundManagerModel.instance.PlaySoundEffect("PlayerGoToCheckpoint");
    }
    
    private void SendGoToCheckPointNotificationWithParameter()
    {
        app.InGamePlayNotify("go.CheckPoint", this, true);
    }

    private void CallExitCheckpoint()
    {
        app.model.WorldModel.distanceUntilNextCheckpoint =
            app.model.InGameplayModel.jsonData.gameData.spinsToPass[app.model.WorldModel.currentCheckPoint - 1];
        app.gameState = GameStates.Gameplay;
        PlayerPrefsManager.StoreIntInMemory(Basics.GameState.ToString(), (int) app.gameState, Files.BasePlayerPref);
        PlayerPrefsManager.StoreIntInMemory(WorldModelSave.distanceUntilNextCheckpoint.ToString(),
            app.model.WorldModel.distanceUntilNextCheckpoint, Files.BasePlayerPref);
        app.InGamePlayNotify("save.player.stopped");
        PlayerPrefsManager.SaveAllInFiles();
    }

    private static void LeaveCheckpoint()
    {
        RealTimeFightSystem.RestartDifficultySettings();
        CheckpointSystem.LeaveCheckPoint();
    }

    private void ResetGame()
    {
        app.scenesManager.SetNextScene(Scenes.Gameplay);
        app.scenesManager.LoadNextScene();
    }

    private void PlayerDied()
    {
        RealTimeFightSystem.GameOver();
        app.view.playerView.Lose();
        PlayerPrefsManager.DeleteTag("currentSkin", Files.BasePlayerPref);
        PlayerPrefsManager.DeleteTag("playerDistanceTravelledInCheckpoint", Files.BasePlayerPref);
        PlayerPrefsManager.StoreInt("isNewGame", 0);
        app.InGamePlayNotify("roulette.Disable");
        app.model.WorldModel.currentEnemyModel.gameObject.SetActive(false);
        app.model.rouletteModel.ResetModel();
        
        app.InGamePlayNotify("call.death.screen");
    }

    private void DamageZombiesWaveWithPowerUp()
    {
        RealTimeFightSystem.RealTimeShootWithPowerUp();
    }

    private void DamageZombieWave()
    {
    }

    private void DamagePlayerSystem()
    {
        RealTimeFightSystem.RealTimePlayerTakeDamage();
        app.model.WorldModel.currentEnemyModel.TimeToReachPlayer =
            app.model.WorldModel.currentEnemyModel.StandardTimeToReachPlayer / 2;

        app.inGameObjectReferences.cameraManager.currentCameraIndex =
            (int) Mathf.Abs(Mathf.Floor(app.model.WorldModel.currentEnemyModel.transform.position.x));
        app.inGameObjectReferences.cameraManager.transform.SetParent(null);

        app.hudObjectReferences.upperHUDManager.UpdateHUD();
    }

    private void DamagePlayer()
    {
        app.view.playerView.gameObject.transform.SetParent(app.view.enemyView.transform);
        RealTimeFightSystem.MoveZombieWaveBack();

        StartCoroutine(app.view.enemyView.MoveZombieWaveBack());
    }

    private void NextTurn()
    {
        StartCoroutine(app.model.WorldModel.currentEnemyModel.gameObject.GetComponent<EnemyView>().MoveZombieWave());
        RealTimeFightSystem.RealTimeFightLoop();
    }

    private void JSONDataFilled()
    {
        if (PlayerPrefsManager.Exists(Basics.GameState.ToString(), Files.BasePlayerPref))
        {
            app.gameState = (GameStates) PlayerPrefsManager.GetIntInMemory(Basics.GameState.ToString(), Files.BasePlayerPref);
        }


        if (app.model.WorldModel.currentCheckPoint < 2)
        {
            app.hudObjectReferences.imageStripeManager.LoadTutorialImages();
        }

        if (PlayerPrefsManager.Exists("playerDistanceTravelledInCheckpoint", Files.BasePlayerPref))
        {
            app.model.WorldModel.playerDistanceTravelledInCheckpoint = PlayerPrefsManager.GetIntInMemory("playerDistanceTravelledInCheckpoint", Files.BasePlayerPref);
        }
        else
        {
            app.model.WorldModel.playerDistanceTravelledInCheckpoint = 0;
        }


        if (app.gameState == GameStates.NewGame)
        {
            app.gameState = GameStates.Gameplay;
            PlayerPrefsManager.StoreIntInMemory(Basics.GameState.ToString(), (int) app.gameState, Files.BasePlayerPref);
            PlayerPrefsManager.StoreIntInMemory("currentNumberOfSpins", 25, Files.BasePlayerPref);
        }
        else if (app.gameState != GameStates.NewGame)
        {
            FightSystem.LoadNotificationsIds();

            RouletteSystem.FindCurrentRouletteStats();
        }


        inGamePlayModel.LoadData();


        app.model.InGameplayModel.jsonData.PopulateCheckPoints();
        app.model.InGameplayModel.jsonData.PopulateGuardians(null);
        app.model.rouletteModel.rouletteReference.InitiateRoulette();
        app.model.InGameplayModel.jsonData.PopulateRoulette();
        app.model.InGameplayModel.jsonData.PopulatePlayerModel();
        

        app.InGamePlayNotify("activate.visual");
        app.hudObjectReferences.spinTimerHUDManager.StartSpinTimer();
        app.controller.rouletteController.SetSpinsLeftHUDText();
        app.hudObjectReferences.UpdateJackpotvalue();
        StartClock();
        PlayerPrefsManager.StoreIntInMemory(WorldModelSave.currentCheckpoint.ToString(), app.model.WorldModel.currentCheckPoint, Files.BasePlayerPref);
            
        
        if (app.model.WorldModel.isPostGameOver)
        {
            app.InGamePlayNotify("player.Died");
        }

        app.InGamePlayNotify("save.player.stopped");
        app.InGamePlayNotify("save.to.disk");
        app.InGamePlayNotify("check.for.battle.on.start.game");
        app.InGamePlayNotify("generate.CheckPoint");
        app.InGamePlayNotify("initiate.guardians");
        app.hudObjectReferences.InitializeGameplayHUDS();

        string currentGameArea = app.model.WorldModel.GetCurrentGameArea();
        app.controller.worldController.SetLevelTitle();
        SoundManagerModel.instance.PlaySoundEffect("ForestAmbient" + currentGameArea);
        CheckForTutorial();
    }

    private void JSONDataReady()
    {
    }

    private IEnumerator WaitGameOverScreen()
    {
        yield return new WaitForSeconds(3);
        app.InGamePlayNotify("reset.game");
    }

    public void AddToInGameplayControllerList(RegistrableInGameplayController inGamePlayController)
    {
        if (inGameplayControllers == null)
            inGameplayControllers = new List<InGamePlayNotifiable>();

        inGameplayControllers.Add(inGamePlayController);
    }

    public void CreateSpinsNotification(TimeSpan timeSpan)
    {
        if (app.model.WorldModel.notificationIds == null)
        {
            app.model.WorldModel.notificationIds = new Dictionary<int, int>();
        }

        int previousSpinCode;

        bool notificationFound = app.model.WorldModel.notificationIds.TryGetValue(1001, out previousSpinCode);

        if (notificationFound)
        {
            Assets.SimpleAndroidNotifications.NotificationManager.Cancel(previousSpinCode);

            app.model.WorldModel.notificationIds.Remove(1001);
        }


        Assets.SimpleAndroidNotifications.NotificationManager.CancelAll();


        NotificationParams parameters = new NotificationParams
        {
            Id = UnityEngine.Random.Range(0, Int32.MaxValue),
            Delay = timeSpan,
            Title = app.model.InGameplayModel.jsonData.gameData.notificationSpinsAndroid[0],
            Message = app.model.InGameplayModel.jsonData.gameData.notificationSpinsAndroid[1],
            Ticker = String.Empty,
            Sound = true,
            Vibrate = true,
            Light = true,
            SmallIcon = NotificationIcon.LargeIcon,
            SmallIconColor = new Color(0, 0.5f, 0),
            LargeIcon = "app_icon"
        };

        int notificationCode = Assets.SimpleAndroidNotifications.NotificationManager.SendCustom(parameters);
        app.model.WorldModel.notificationIds.Add(1001,
            notificationCode);
        FightSystem.SaveNotificationsIds();
        CreateNotification();
    }

    public void CreateNotification()
    {
        CreateAndroidNotification();
    }

    public void CreateiOSNotification()
    {
    }


    public void CreateAndroidNotification()
    {
        if (app.model.WorldModel.notificationIds == null)
        {
            app.model.WorldModel.notificationIds = new Dictionary<int, int>();
        }

        int previousSpinCode;

        bool notificationFound = app.model.WorldModel.notificationIds.TryGetValue(1000, out previousSpinCode);

        if (notificationFound)
        {
            Assets.SimpleAndroidNotifications.NotificationManager.Cancel(previousSpinCode);

            app.model.WorldModel.notificationIds.Remove(1000);
        }


        NotificationParams parameters = new NotificationParams
        {
            Id = UnityEngine.Random.Range(0, Int32.MaxValue),
            Delay = TimeSpan.FromDays(3),
            Title = app.model.InGameplayModel.jsonData.gameData.notificationReturnAndroid[0],
            Message = app.model.InGameplayModel.jsonData.gameData.notificationReturnAndroid[1],
            Ticker = String.Empty,
            Sound = true,
            Vibrate = true,
            Light = true,
            SmallIcon = NotificationIcon.LargeIcon,
            SmallIconColor = new Color(0, 0.5f, 0),
            LargeIcon = "app_icon"
        };

        int notificationCode = Assets.SimpleAndroidNotifications.NotificationManager.SendCustom(parameters);
        app.model.WorldModel.notificationIds.Add(1000,
            notificationCode);
        FightSystem.SaveNotificationsIds();
    }

    public void UnregisterInGameplayController(InGamePlayNotifiable inGamePlayController)
    {
    }

    public void NotifyAllInGamePlayControllers(string action, UnityEngine.Object target, params object[] data)
    {
        int counter = inGameplayControllers.Count;
        for (int i = 0; i < counter; i++)
        {
            inGameplayControllers[i].OnInGamePlayNotification(action, target, data);
        }
    }

    public IEnumerator FightTimeline()
    {
        yield return null;
    }
    public IEnumerator MoveCameraStartFight()
    {
        Camera _mainCamera = Camera.main;
        Vector3 _cameraPositionBottomLeft = _mainCamera.ScreenToWorldPoint(new Vector3(100, 100, _mainCamera.nearClipPlane));

        float _xPosition = app.inGameObjectReferences.cameraManager.xPositionList[app.inGameObjectReferences.cameraManager.xPositionList.Count - 1];
        Vector3 _cameraFinalPosition = new Vector3(_xPosition, _mainCamera.transform.position.y, _mainCamera.transform.position.z);

        StartCoroutine(app.inGameObjectReferences.cameraManager.UpdateCameraStart());
        StartCoroutine(FightTimeline());

        yield return null;
    }



    private IEnumerator WaitForMVCApplication()
    {
        while (app == null)
        {
            yield return new WaitForEndOfFrame();
        }

        app.mvcStart += MVCStart;
    }

    public IEnumerator Clock()
    {
        app.model.WorldModel.isClockStopped = false;
        while (!app.model.WorldModel.isClockStopped)
        {
            RouletteSystem.CheckNextSpinFill();
            RealTimeFightSystem.UpdateTimer();
            yield return new WaitForSeconds(1);
        }
    }

    public IEnumerator ClockInsideCheckPoint()
    {
        double _secondsSinceEntering = 0;
        app.model.WorldModel.isClockInsideStopped = false;
        while (_secondsSinceEntering < 86400 && !app.model.WorldModel.isClockInsideStopped)
        {
            _secondsSinceEntering = CheckpointSystem.CalculateSecondsSinceEnteringCheckPoint();

            yield return new WaitForSeconds(1);
        }
    }
}
