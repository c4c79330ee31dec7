/*
 * Runs the checkpoint screen, where fruit is spent upgrading three colour groups of guardians,
 * each with its own UpgradeHUD panel, animator array and data tables. Start sets up language,
 * music, texts and the three panels, then staggers each group's unlocked guardians onto the
 * screen, first waiting for the tutorial on checkpoint 2. An upgrade click tries the purchase and
 * plays sound and particles for that colour. On a level-up it triggers the guardians' animation,
 * and half a second later it raises the level, reloads attack damage and refreshes the panel.
 * Leaving fades the screen and switches to gameplay a second later.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class CheckpointHUDManager : MVCElement
{
    #region variables
    public UpgradeHUD blueHUD;
    public UpgradeHUD yellowHUD;
    public UpgradeHUD greenHUD;
    public Animator[] blueGuardians;
    public Animator[] yellowGuardians;
    public Animator[] greenGuardians;
    public GameObject yellowLevelUpFX;
    public GameObject blueLevelUpFX;
    public GameObject greenLevelUpFX;
    public Text walletText;
    public GameObject upgradeGuardiansHUD;
    /// <summary>
    /// Animators of the colour last clicked; set by UpgradeItem and read by PlayGuardianFX and
    /// LevelUpRoutine.
    /// </summary>
    Animator[] currentGuardianList;
    GuardiansColors currentLevelUpGuardianColor;
    public GameObject adPopUp;
    public Animator screenFader;
    public ImageStripeManager imageStripeManager;
    /// <summary>
    /// Set once by ExitTutorial and never cleared here, so it releases every waiting tutorial
    /// coroutine together.
    /// </summary>
    bool exitTutorial;
    public Animator checkpointSpine;
    public Text upgradeGuardianText;
    public Button readyButton;
    public Button watchAdButton;
    public GameObject jackpotParticles;
    #endregion

    private void Start()
    {
        app.ConfigLanguage();
        SoundManagerModel.instance.PlayBGMusic("CheckpointMusic");
        app.model.WorldModel.isOnCheckpoint = true;
        app.model.InGameplayModel.jsonData.PopulateCheckPoints();
        SetPanelTitleText();
        SetButtonsText();
        // These calls only start coroutines that wait 1.6 seconds, so the panels below are filled
        // before any guardian appears.
        EnableAllGuardians();
        StartBluePanel();
        StartYellowPanel();
        StartGreenPanel();
        screenFader.SetTrigger("FadeIn");
        FindObjectOfType<ShopsHUDManager>().UpdateWalletTextValue();
        // SetGuardiansHUD is handed over as a callback and runs whenever PopulateGuardians invokes
        // it.
        app.model.InGameplayModel.jsonData.PopulateGuardians(SetGuardiansHUD);
    }

    void SetGuardiansHUD()
    {
        // Uses the first active GuardiansHUDManager found in the loaded scenes.
        FindObjectOfType<GuardiansHUDManager>().InitiateGuardiansHUD();
    }

    public void SetWalletText()
    {
        // Shows only the Fruit currency's funds.
        walletText.text = app.model.PlayerModel.playerWallet.GetCurrencyByEnum(CurrencyType.Fruit).currencyFunds.ToString();
    }

    void SetPanelTitleText()
    {
        upgradeGuardianText.SetTextWithLocalizationKey("upgradeGuardian");
    }

    void EnableAllGuardians()
    {
        EnableGuardians(GuardiansColors.blue);
        EnableGuardians(GuardiansColors.yellow);
        EnableGuardians(GuardiansColors.green);
    }

    /// <summary>
    /// A colour other than these three does nothing.
    /// </summary>
    void EnableGuardians(GuardiansColors guardianColor)
    {
        int unlockedCount;
        if (guardianColor == GuardiansColors.blue)
        {
            unlockedCount = app.model.GuardiansModel.GetUnlockedBlueGuardiansNumber();
            RunThroughGuardianList(blueGuardians, unlockedCount);
        }
        else if (guardianColor == GuardiansColors.yellow)
        {
            unlockedCount = app.model.GuardiansModel.GetUnlockedYellowGuardiansNumber();
            RunThroughGuardianList(yellowGuardians, unlockedCount);
        }
        else if (guardianColor == GuardiansColors.green)
        {
            unlockedCount = app.model.GuardiansModel.GetUnlockedGreenGuardiansNumber();
            RunThroughGuardianList(greenGuardians, unlockedCount);
        }
    }


    void RunThroughGuardianList(Animator[] guardianList, int guardianCount)
    {
        StartCoroutine(GuardianActivationAnimation(guardianList, guardianCount));
    }

    /// <summary>
    /// The three colours run this side by side. On checkpoint 2 each one shows the tutorial and
    /// waits on the same exitTutorial flag, so one ExitTutorial call lets all groups continue.
    /// </summary>
    IEnumerator GuardianActivationAnimation(Animator[] guardianList, int guardianCount)
    {
        yield return new WaitForSeconds(1.6f);
        if (CanShowTutorial())
        {
            yield return StartCoroutine(CheckForTutorial());
        }
        // guardianCount must not exceed the array length; e.g. 3 unlocked activates elements 0 to
        // 2, 0.12 seconds apart, each with a sound.
        for (int i = 0; i < guardianCount; i++)
        {
            guardianList[i].gameObject.SetActive(true);
            guardianList[i].SetTrigger("Checkpoint");
            SoundManagerModel.instance.PlaySoundEffect("CheckpointGuardianArrive");
            yield return new WaitForSeconds(0.12f);
        }
    }

    /// <summary>
    /// Called with one panel per colour. The guardian list is set before PlayGuardianFX, because
    /// that method loops over it.
    /// </summary>
    public void UpgradeItem(UpgradeHUD upgradeHUD)
    {
        // The sound and particle calls below follow every click, whatever TryPurchase does.
        upgradeHUD.TryPurchase();
        PlaySFXforClickUpgrade(upgradeHUD.guardianColor);
        SetCurrentGuardianList(upgradeHUD.guardianColor);
        PlayGuardianFX();

        // Checked after the purchase attempt, so it sees the state that attempt left.
        if (upgradeHUD.HasLeveledUp())
        {
            Debug.Log("Level Up");
            upgradeHUD.LevelUp();
            // Read by the level-up coroutine, whose data change runs half a second later.
            currentLevelUpGuardianColor = upgradeHUD.guardianColor;
            LevelUpGuardians();
        }

    }

    void PlaySFXforClickUpgrade(GuardiansColors guardianColor)
    {
        // Sound numbering matches the data tables: yellow uses guardian1, blue guardian2, green
        // guardian3.
        if (guardianColor == GuardiansColors.yellow)
        {
            SoundManagerModel.instance.PlaySoundEffect("CheckpointCard1Click");
        }
        else if (guardianColor == GuardiansColors.blue)
        {
            SoundManagerModel.instance.PlaySoundEffect("CheckpointCard2Click");
        }
        else if (guardianColor == GuardiansColors.green)
        {
            SoundManagerModel.instance.PlaySoundEffect("CheckpointCard3Click");
        }
    }

    void LevelUpGuardians()
    {
        SoundManagerModel.instance.PlaySoundEffect("RouletteGuardian");
        StartCoroutine(LevelUpRoutine());
    }

    IEnumerator LevelUpRoutine()
    {
        // Kept here, since another colour's level-up within the wait changes the field.
        GuardiansColors _levelUpGuardianColor = currentLevelUpGuardianColor;
        // Uses currentGuardianList, which UpgradeItem set for this colour just before.
        foreach (Animator skeleton in currentGuardianList)
        {
            skeleton.SetTrigger("LevelUp");
        }
        yield return new WaitForSeconds(.5f);

        // LevelUpDataChanges reads the field rather than a parameter, so the saved colour is
        // written back first.
        currentLevelUpGuardianColor = _levelUpGuardianColor;
        LevelUpDataChanges();
        yield return null;
    }

    /// <summary>
    /// The level rises before damage is read, so damage comes from the new level's entry, e.g. blue
    /// going from 2 to 3 reads guardian2Power[3]. The new level must be within each table's length.
    /// </summary>
    void LevelUpDataChanges()
    {
        if (currentLevelUpGuardianColor == GuardiansColors.blue)
        {
            app.model.GuardiansModel.blueGuardian.progression.CurrentLevel++;
            app.model.GuardiansModel.blueGuardian.attackDamage = app.model.InGameplayModel.jsonData.gameData.guardian2Power[app.model.GuardiansModel.blueGuardian.progression.CurrentLevel];
            // consumed goes back to 0 so the slider starts empty for the new level before the
            // panel refresh reads it.
            blueHUD.consumed = 0;
            blueHUD.SaveLevelUp();
            blueHUD.ResetSlider();
            UpdateBluePanel();
        }
        else if (currentLevelUpGuardianColor == GuardiansColors.yellow)
        {
            app.model.GuardiansModel.yellowGuardian.progression.CurrentLevel++;
            app.model.GuardiansModel.yellowGuardian.attackDamage = app.model.InGameplayModel.jsonData.gameData.guardian1Power[app.model.GuardiansModel.yellowGuardian.progression.CurrentLevel];
            yellowHUD.consumed = 0;
            yellowHUD.SaveLevelUp();
            yellowHUD.ResetSlider();
            UpdateYellowPanel();
        }
        else if (currentLevelUpGuardianColor == GuardiansColors.green)
        {
            app.model.GuardiansModel.greenGuardian.progression.CurrentLevel++;
            app.model.GuardiansModel.greenGuardian.attackDamage = app.model.InGameplayModel.jsonData.gameData.guardian3Power[app.model.GuardiansModel.greenGuardian.progression.CurrentLevel];
            greenHUD.consumed = 0;
            greenHUD.SaveLevelUp();
            greenHUD.ResetSlider();
            UpdateGreenPanel();
        }
    }

    void SetCurrentGuardianList(GuardiansColors guardianColor)
    {
        if (guardianColor == GuardiansColors.blue)
        {
            currentGuardianList = blueGuardians;
        }
        else if (guardianColor == GuardiansColors.yellow)
        {
            currentGuardianList = yellowGuardians;
        }
        else if (guardianColor == GuardiansColors.green)
        {
            currentGuardianList = greenGuardians;
        }
    }

    public void LeaveCheckPoint()
    {
        // The one-second delay gives the FadeOut trigger time to play before the scene changes.
        screenFader.SetTrigger("FadeOut");
        this.ExecuteDelayed(DelayedLeave, 1);
    }

    void DelayedLeave()
    {
        app.scenesManager.SetNextScene(Scenes.Gameplay);
        app.scenesManager.LoadNextScene();
        SoundManagerModel.instance.PlaySoundEffect("LeaveCheckpoint");
        // Both notices go out after the scene load is requested, "leave" first and then "exit".
        app.InGamePlayNotify("leave.checkpoint");
        app.InGamePlayNotify("exit.checkpoint");
    }

    void StartBluePanel()
    {
        // Slot data is loaded before UpdateBluePanel sets the slider and button from it.
        blueHUD.LoadSlotsData();
        blueHUD.InitiateUpgradeFX();
        UpdateBluePanel();
    }

    // start the UI for the yellow guardian panel


    void StartYellowPanel()
    {
        yellowHUD.LoadSlotsData();
        yellowHUD.InitiateUpgradeFX();
        UpdateYellowPanel();
    }

    // start the UI for the Green guardian panel
    void StartGreenPanel()
    {
        greenHUD.LoadSlotsData();
        greenHUD.InitiateUpgradeFX();
        UpdateGreenPanel();
    }

    // update the UI for the blue guardian
    void UpdateBluePanel()
    {
        // Blue reads the guardian2 tables at its current level, so the level must index all three
        // tables. When IsMaxedOut is true, the button switches to its max state after the normal
        // values are set.
        int _upgradeCurrentLevel = app.model.GuardiansModel.blueGuardian.progression.CurrentLevel;
        int _cost = app.model.InGameplayModel.jsonData.gameData.guardian2FruitCost[_upgradeCurrentLevel];
        int _howManyFruitsToUpgrade = app.model.InGameplayModel.jsonData.gameData.guardian2FruitsToUpgrade[_upgradeCurrentLevel];
        int _attackDamage = app.model.InGameplayModel.jsonData.gameData.guardian2Power[_upgradeCurrentLevel];

        blueHUD.SetAttackValueText(_attackDamage);
        blueHUD.SetButtonValue(_cost);
        blueHUD.SetSliderMaxValue(_howManyFruitsToUpgrade);
        blueHUD.SetSliderCurrentValue();

        if (blueHUD.IsMaxedOut())
        {
            blueHUD.SetButtonMax();
        }
    }

    // update the UI for the yellow guardian
    void UpdateYellowPanel()
    {
        int _upgradeCurrentLevel = app.model.GuardiansModel.yellowGuardian.progression.CurrentLevel;
        // Yellow guardian cost, threshold and power come from the guardian1 tables.
        int _cost = app.model.InGameplayModel.jsonData.gameData.guardian1FruitCost[_upgradeCurrentLevel];
        int _howManyFruitsToUpgrade = app.model.InGameplayModel.jsonData.gameData.guardian1FruitsToUpgrade[_upgradeCurrentLevel];
        int _attackDamage = app.model.InGameplayModel.jsonData.gameData.guardian1Power[_upgradeCurrentLevel];

        yellowHUD.SetAttackValueText(_attackDamage);
        yellowHUD.SetButtonValue(_cost);
        yellowHUD.SetSliderMaxValue(_howManyFruitsToUpgrade);
        yellowHUD.SetSliderCurrentValue();

        if (yellowHUD.IsMaxedOut())
        {
            yellowHUD.SetButtonMax();
        }
    }

    // update the UI for the Green guardian
    void UpdateGreenPanel()
    {
        // Green reads the guardian3 tables at its current level, in the same way as the other two
        // panels.
        int _upgradeCurrentLevel = app.model.GuardiansModel.greenGuardian.progression.CurrentLevel;
        int _cost = app.model.InGameplayModel.jsonData.gameData.guardian3FruitCost[_upgradeCurrentLevel];
        int _howManyFruitsToUpgrade = app.model.InGameplayModel.jsonData.gameData.guardian3FruitsToUpgrade[_upgradeCurrentLevel];
        int _attackDamage = app.model.InGameplayModel.jsonData.gameData.guardian3Power[_upgradeCurrentLevel];

        greenHUD.SetAttackValueText(_attackDamage);
        greenHUD.SetButtonValue(_cost);
        greenHUD.SetSliderMaxValue(_howManyFruitsToUpgrade);
        greenHUD.SetSliderCurrentValue();

        if (greenHUD.IsMaxedOut())
        {
            greenHUD.SetButtonMax();
        }
    }

    public void ShowCheckPointAd()
    {
        // The ad itself is handled by whatever listens for "call.ad".
        app.InGamePlayNotify("call.ad");
    }

    private void SetButtonListeners()
    {

    }

    void SetListener(ShopPanel shopPanel)
    {
        shopPanel.button.onClick.AddListener(() =>
        {
            CheckState(shopPanel);
        });
    }

    void CheckState(ShopPanel shopPanel)
    {
        if (shopPanel.isOpen)
        {
            UpgradePanelEnabled(false);
        }
        else
        {
            UpgradePanelEnabled(true);
        }
    }

    void UpgradePanelEnabled(bool state)
    {

    }

    void PlayGuardianFX()
    {
        SoundManagerModel.instance.PlaySoundEffect("CheckpointReceiveFruit");
        // Plays every active ParticleSystem under each guardian of the current colour. Guardians
        // with none are skipped, because the inner loop runs zero times.
        for (int i = 0; i < currentGuardianList.Length; i++)
        {
            var ps = currentGuardianList[i].GetComponentsInChildren<ParticleSystem>();
            if (ps.Length > 0)
            {
                for (int j = 0; j < ps.Length; j++)
                {
                    ps[j].Play();
                }
            }
        }
    }

    void PlayAllParticles(GameObject particleSystem)
    {
        int amountOfParticles = 0;
        // GetComponentsInChildren includes this object and leaves out inactive children by
        // default.
        ParticleSystem[] particleArray = particleSystem.GetComponentsInChildren<ParticleSystem>();

        if (particleArray == null) { return; }

        amountOfParticles = particleArray.Length;

        if (amountOfParticles > 0)
        {
            for (int i = 0; i < amountOfParticles; i++)
            {
                particleArray[i].Play();
            }
        }

    }

    IEnumerator CheckForTutorial()
    {
        // Checked again here, so a direct call on another checkpoint returns at once.
        if (CanShowTutorial())
        {
            imageStripeManager.LoadTutorialImages();
            imageStripeManager.currentTutorial = Tutorial.Room;
            imageStripeManager.ShowTutorial();
            // Polls once per frame until ExitTutorial sets the flag.
            while (!exitTutorial)
            {
                yield return null;
            }
        }
    }

    bool CanShowTutorial()
    {
        // Only checkpoint 2 shows the room tutorial.
        return app.model.WorldModel.currentCheckPoint == 2;
    }

    public void ExitTutorial()
    {
        exitTutorial = true;
    }

    void SetButtonsText()
    {
        // The "+1000" prefix is fixed text; only the label after the line break is localized.
        string watchAdString = "+1000\n" + SmartLocalization.LanguageManager.Instance.GetTextValue("watchAd");
        readyButton.SetButtonTextLocalizationKey("ready");
        watchAdButton.SetButtonText(watchAdString);
    }

    public void PlayStardustAfterAd()
    {
        PlayAllParticles(jackpotParticles);
    }

    void Update()
    {
        // Pressing O plays the jackpot particles without an ad.
        if (Input.GetKeyDown(KeyCode.O))
        {
            PlayStardustAfterAd();
        }
    }
}
