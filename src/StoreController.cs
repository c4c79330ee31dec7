/*
 * Applies the effects of store purchases and rewarded ads. Once the MVC application exists, the
 * instance registers in the in-game controller's notification list and subscribes to mvcStart.
 * OnInGamePlayNotification then maps action strings to effects: raising a progression level,
 * adding currency or spins, saving to player prefs and refreshing HUD elements. A successful
 * rewarded video reaches CheckAdResult, which grants spins or currency by scene, counts the reward
 * in Firebase Analytics and broadcasts save notifications. OnDisable undoes the registration and
 * the subscription.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using System.Collections;
using Firebase.Analytics;

public class StoreController : MVCElement, InGamePlayNotifiable, RegistrableInGameplayController
{
    /// <summary>
    /// Registration cannot run here directly because app may still be null, so the coroutine waits
    /// for it first.
    /// </summary>
    private void OnEnable()
    {
        StartCoroutine(WaitForMVCApplication());
    }

    private void OnDisable()
    {
        // Skipped when app is null, because both the shared list and the mvcStart event are
        // reached through it.
        if (app != null)
        {
            app.mvcStart -= MVCStart;
            app.controller.InGameController.inGameplayControllers.Remove(this);
        }
    }

    public void MVCStart()
    {
        
    }

    private IEnumerator WaitForMVCApplication()
    {
        // Checks at the end of each frame until the app reference is set.
        while (app == null)
        {
            yield return new WaitForEndOfFrame();
        }

        // Registering adds this instance on every enable; OnDisable removes it again.
        AddToInGameplayControllerList(this);
        app.mvcStart += MVCStart;
    }

    #region In Gameplay Controller

    public void AddToInGameplayControllerList(RegistrableInGameplayController controller)
    {
        // Creates the shared list on first use, so the Add below never runs on a null list.
        if (app.controller.InGameController.inGameplayControllers == null)
        {
            app.controller.InGameController.inGameplayControllers = new System.Collections.Generic.List<InGamePlayNotifiable>();
        }
        app.controller.InGameController.inGameplayControllers.Add(controller);
    }

    /// <summary>
    /// Dispatches on the action string; target and data are not read by any case. Several cases
    /// jump into shared cases with goto. For example, buy.heart refreshes the upper HUD, then
    /// continues into createFutureTimeline.
    /// </summary>
    public void OnInGamePlayNotification(string action, Object target, params object[] data)
    {
        switch (action)
        {
            case "buy.heart":
                var hudManager = FindObjectOfType<HUDManager>();
                hudManager.upperHUDManager.UpdateHUD();
                goto case "createFutureTimeline";
            // Raises the survival level by one. It then saves both the current enemy's standard
            // time to reach the player and the new level, and continues into the checkpoint
            // timeline case.
            case "buy.survival.expertise":
                app.model.PlayerModel.SurvivalProgression.CurrentLevel += 1;
                PlayerPrefsManager.StoreInt("standardTimeToReachPlayer", app.model.WorldModel.currentEnemyModel.StandardTimeToReachPlayer);
                PlayerPrefsManager.StoreInt("survivalProgression", app.model.PlayerModel.SurvivalProgression.CurrentLevel);
                goto case "createFutureTimelineInsideCheckpoint";
            // Raises the power-ups level by one and saves it under "powerUpsProgression" before
            // continuing.
            case "buy.powerUps.expertise":
                app.model.PlayerModel.GuardiansProgression.CurrentLevel += 1;
                PlayerPrefsManager.StoreInt("powerUpsProgression", app.model.PlayerModel.GuardiansProgression.CurrentLevel);
                goto case "createFutureTimelineInsideCheckpoint";
            // Raises the attack level by one and saves it under the key spelled
            // "pistolProgresion"; reads of this value must use the same spelling.
            case "buy.pistol.expertise":
                app.model.PlayerModel.AttackProgression.CurrentLevel += 1;
                PlayerPrefsManager.StoreInt("pistolProgresion", app.model.PlayerModel.AttackProgression.CurrentLevel);
                goto case "createFutureTimelineInsideCheckpoint";
            // Each dlCash case adds a fixed Junk amount: 20000, 55000, 175000 or 600000. It then
            // stores the new Junk balance in memory under the wallet funds key, writes the
            // GameSave file and refreshes the shop's wallet text.
            case "dlCash1":
                app.model.PlayerModel.playerWallet.AddFunds(CurrencyType.Junk, 20000f);
                // The balance is stored in memory before SaveAllInFile runs, so the file write
                // below includes the new amount.
                PlayerPrefsManager.StoreFloatInMemory(PlayerModelSave.PlayerWaletFunds.ToString(), app.model.PlayerModel.playerWallet.GetCurrencyByEnum(CurrencyType.Junk).currencyFunds, Files.GameSave);
                PlayerPrefsManager.SaveAllInFile(Files.GameSave);
                var shop = FindObjectOfType<ShopsHUDManager>();
                shop.UpdateWalletTextValue();
                break;
            case "dlCash2":
                app.model.PlayerModel.playerWallet.AddFunds(CurrencyType.Junk, 55000f);
                PlayerPrefsManager.StoreFloatInMemory(PlayerModelSave.PlayerWaletFunds.ToString(), app.model.PlayerModel.playerWallet.GetCurrencyByEnum(CurrencyType.Junk).currencyFunds, Files.GameSave);
                PlayerPrefsManager.SaveAllInFile(Files.GameSave);
                var shop2 = FindObjectOfType<ShopsHUDManager>();
                shop2.UpdateWalletTextValue();
                break;
            case "dlCash3":
                app.model.PlayerModel.playerWallet.AddFunds(CurrencyType.Junk, 175000f);
                PlayerPrefsManager.StoreFloatInMemory(PlayerModelSave.PlayerWaletFunds.ToString(), app.model.PlayerModel.playerWallet.GetCurrencyByEnum(CurrencyType.Junk).currencyFunds, Files.GameSave);
                PlayerPrefsManager.SaveAllInFile(Files.GameSave);
                var shop3 = FindObjectOfType<ShopsHUDManager>();
                shop3.UpdateWalletTextValue();
                break;
            case "dlCash4":
                app.model.PlayerModel.playerWallet.AddFunds(CurrencyType.Junk, 600000f);
                PlayerPrefsManager.StoreFloatInMemory(PlayerModelSave.PlayerWaletFunds.ToString(), app.model.PlayerModel.playerWallet.GetCurrencyByEnum(CurrencyType.Junk).currencyFunds, Files.GameSave);
                PlayerPrefsManager.SaveAllInFile(Files.GameSave);
                var shop4 = FindObjectOfType<ShopsHUDManager>();
                shop4.UpdateWalletTextValue();
                break;
            // This case has no effect of its own beyond jumping to createFutureTimeline.
            case "buy.ammo":
                goto case "createFutureTimeline";
            // Adds 50 spins (3 left becomes 53) and saves the count. It then plays the more-spins
            // sound and broadcasts Spins.Fill before RouletteSystem.SetFutureSpins runs.
            case "buy.fifty.spins ":
                app.model.rouletteModel.spinsLeft += 50;
                PlayerPrefsManager.StoreInt("currentNumberOfSpins", app.model.rouletteModel.spinsLeft);
                SoundManagerModel.instance.PlaySoundEffect("RouletteMoreSpins");
                app.InGamePlayNotify("Spins.Fill");
                RouletteSystem.SetFutureSpins();
                break;
            case "call.ad":
                ShowRewardedAd();
                break;
            case "buy.power.up":
                var powerUpName = app.model.PlayerModel.CurrentPowerUp.name;
                goto case "createFutureTimeline";
            case "createFutureTimeline":
                {

                }
                break;
            case "createFutureTimelineInsideCheckpoint":
                {

                }
                break;
        }
    }

    
    #endregion


  
    /// <summary>
    /// Grants 5 spins, so 0 left becomes 5. It refreshes the spins HUD, broadcasts Spins.Fill,
    /// plays the sound, and stores the count in memory for the SpinsInfo file.
    /// </summary>
    public void AddSpins()
    {
        app.model.rouletteModel.spinsLeft += 5;
        app.controller.rouletteController.SetSpinsLeftHUDText();
        app.InGamePlayNotify("Spins.Fill");
        SoundManagerModel.instance.PlaySoundEffect("RouletteMoreSpins");
        PlayerPrefsManager.StoreIntInMemory("currentNumberOfSpins", app.model.rouletteModel.spinsLeft, Files.SpinsInfo);
    }
    /// <summary>
    /// Does nothing when no rewarded video is ready. Otherwise, CheckAdResult runs only when the
    /// ads manager reports success, so a skipped or failed video grants nothing.
    /// </summary>
    public void ShowRewardedAd()
    {
        if (TalroDor.Ads.AdsManager.instance.IsReadyRewardedVideo())
        {
            TalroDor.Ads.AdsManager.instance.ShowRewardedVideo((success) => {
                if (success)
                {
                    CheckAdResult();
                }
            });
        }
      
    }

    /// <summary>
    /// Maps a Unity Ads ShowResult to an outcome. Only Finished grants the reward through
    /// CheckAdResult; Skipped and Failed are only logged.
    /// </summary>
    private void HandleShowResult(ShowResult result)
    {
        switch (result)
        {
            case ShowResult.Finished:
                Debug.Log("The ad was successfully shown.");
                CheckAdResult();
                break;
            case ShowResult.Skipped:
                Debug.Log("The ad was skipped before reaching the end.");
                break;
            case ShowResult.Failed:
                Debug.LogError("The ad failed to be shown.");
                break;
        }
    }

    /// <summary>
    /// Picks the reward by the current scene. Gameplay gives 5 spins through AddSpins. CheckPoint
    /// plays the stardust effect and adds 1000 Junk. Any other scene gets no reward, but the two
    /// save notifications below are still sent.
    /// </summary>
    void CheckAdResult()
    {
      if (app.scenesManager.currentScene == Scenes.Gameplay)
        {
            Debug.LogError("ganha spin");
            AddSpins();
            LogRewardedVideoForSpins();
        }
        else if (app.scenesManager.currentScene == Scenes.CheckPoint)
        {
            var checkPointHUD = FindObjectOfType<CheckpointHUDManager>();
            checkPointHUD.PlayStardustAfterAd();
            app.model.PlayerModel.playerWallet.AddFunds(CurrencyType.Junk, 1000f);
            var shopsHUD = FindObjectOfType<ShopsHUDManager>();
            shopsHUD.UpdateWalletTextValue();
            Debug.LogError("ganha grana");
            LogRewardedVideoForStardust();
        }
        // In WorldController, save.player.stopped saves the world model and save.to.disk writes
        // all player prefs files, in that order.
        app.InGamePlayNotify("save.player.stopped");
        app.InGamePlayNotify("save.to.disk");
    }

    /// <summary>
    /// Keeps a running count of stardust rewards under rewardedVideoForStardust in the Player file
    /// and logs it to Firebase. The first reward stores 1 and also logs the current Junk balance as
    /// a second parameter. Later rewards read the count, add one (4 becomes 5) and log only the
    /// count.
    /// </summary>
    static void LogRewardedVideoForStardust()
    {       
        if (PlayerPrefsManager.Exists("rewardedVideoForStardust", Files.Player))
        {          
            int videTimes = PlayerPrefsManager.GetIntInMemory("rewardedVideoForStardust", Files.Player);
            videTimes++;          
            FirebaseAnalytics.LogEvent("rewardedVideos", "timesRewardedStardust", videTimes);
            PlayerPrefsManager.StoreIntInMemory("rewardedVideoForStardust", videTimes, Files.Player);
        }
        else if(!PlayerPrefsManager.Exists("rewardedVideoForStardust", Files.Player))
        {          
            int videoTimes = 0;
            videoTimes += 1;
            FirebaseAnalytics.LogEvent("rewardedVideos", new Parameter[]{
                 new Parameter("timesRewardedStardust", videoTimes),
                 new Parameter(ProjectConstant.FirebaseEventsPropertiesConst.currentStardustAmmount, (long)MVCApplication.instance.model.PlayerModel.playerWallet.GetCurrencyByEnum(CurrencyType.Junk).currencyFunds)});
            PlayerPrefsManager.StoreIntInMemory("rewardedVideoForStardust", videoTimes, Files.Player);
        }           
    }

    /// <summary>
    /// Counts in the same way as the stardust logger, but under rewardedVideoForSpins, and both
    /// branches log only the count.
    /// </summary>
    static void LogRewardedVideoForSpins()
    {
        if (PlayerPrefsManager.Exists("rewardedVideoForSpins", Files.Player))
        {
            int videTimes = PlayerPrefsManager.GetIntInMemory("rewardedVideoForSpins", Files.Player);
            videTimes++;
            FirebaseAnalytics.LogEvent("rewardedVideos", "timesRewardedSpins", videTimes);
            PlayerPrefsManager.StoreIntInMemory("rewardedVideoForSpins", videTimes, Files.Player);
        }
        else if (!PlayerPrefsManager.Exists("rewardedVideoForSpins", Files.Player))
        {
            int videoTimes = 0;
            videoTimes += 1;
            FirebaseAnalytics.LogEvent("rewardedVideos", "timesRewardedSpins", videoTimes);
            PlayerPrefsManager.StoreIntInMemory("rewardedVideoForSpins", videoTimes, Files.Player);
        }

    }

}
