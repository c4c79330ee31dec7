/*
 * Central HUD controller for gameplay, reached by other code through app.hudObjectReferences once
 * WaitForApplication has registered it. InitializeGameplayHUDS brings up the sub-HUDs, enables the
 * movement animators, counts the jackpot and then fades the screen in. Battle transitions come in
 * two halves: PrepareHUDForBattleMode resizes the layout and sends the roulette out,
 * SetHUDToBattleMode brings the battle HUD in, and ChangeHUDPorpotionAndBringRouletteIn restores
 * the split. Jackpot changes animate through ValueIncreaser, which sends save notifications when
 * it finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Spine.Unity;

public class HUDManager : MVCElement
{
    public List<NotifiableHUD> notifiableHUDList;
    public GameObject canvas;
    public GameObject gameplayHUD;
    public ShopsHUDManager shopsHUDManager;
    public UpperHUDManager upperHUDManager;
    public GameObject roulette;
    public BattleHUDManager battleHUDManager;
    public ImageStripeManager imageStripeManager;
    public CheckpointSlider chekpointProgressionSlider;
    public SettingsHUDManager settingsHudManager;
    public Text levelTitle;
    public GuardiansHUDManager guardianHUDmanager;
    public Roulette rouletteReference;
    public Button RouletteButton;
    public Text spinsLeftText;
    public FXManager rouletteFXManager;
    public SpinTimerHUDManager spinTimerHUDManager;

    public RectTransform outOfScreenRect;
    public RectTransform middleOfRouletteRect;

    public LayoutElement topHUDLayout;
    public LayoutElement bottomHUDLayout;

    public Text guardianNameText;

    public GameObject btnTapToContinue;

    public SkeletonGraphic moonSpine;

    public Text jackpotValue;

    public Animator screenFader;

    public GameObject tapToContinueText;

    void Awake()
    {
        StartCoroutine(WaitForApplication());
    }

    void MVCStart()
    {

    }

    /// <summary>
    /// The sub-HUD setup calls all run before the FadeIn trigger, so the screen fades in only after
    /// every HUD has been filled and activated.
    /// </summary>
    public void InitializeGameplayHUDS()
    {
        upperHUDManager.UpdateHUD();
        shopsHUDManager.UpdateWalletTextValue();
        chekpointProgressionSlider.InitializeCheckPointProgressSlider();
        chekpointProgressionSlider.SetDistanceTextValue();
        gameplayHUD.SetActive(true);
        guardianHUDmanager.InitiateGuardiansHUD();
        SetupAnimations();
        spinTimerHUDManager.StartSpinTimer();
        UpdateJackpotvalue();
        tapToContinueText.GetComponent<Text>().SetTextWithLocalizationKey("tapText");
        ScreenFadeIn();

    }

    public void NotifyHUDChange(string HUDNotification, int value)
    {
        switch (HUDNotification)
        {

        }
    }

    public void ScreenFadeIn()
    {
        screenFader.SetTrigger("FadeIn");
    }

    public void ScreenFadeOut()
    {
        screenFader.SetTrigger("FadeOut");
    }
    public void SetCanvasCamera()
    {
        app.view.canvas.GetComponent<Canvas>().worldCamera = Camera.main;
    }

    /// <summary>
    /// Polls at the end of each frame until the inherited app reference is set, because Awake can
    /// run before it exists. Only then does this instance register itself and subscribe MVCStart,
    /// so any code that reads app.hudObjectReferences earlier does not get this instance.
    /// </summary>
    IEnumerator WaitForApplication()
    {
        while (app == null)
        {
            yield return new WaitForEndOfFrame();
        }
        app.hudObjectReferences = this;
        app.mvcStart += MVCStart;
    }

    void SetupAnimations()
    {
        // FindObjectsOfType returns only active objects, so animators under inactive parents are
        // not enabled. That is why InitializeGameplayHUDS activates gameplayHUD before calling
        // this.
        UIMovementAnimator[] allAnimators = FindObjectsOfType<UIMovementAnimator>();
        for (int c = 0; c < allAnimators.Length; c++)
        {
            allAnimators[c].enabled = true;
        }
    }

    public void SetLevelTitleText(string textToSet)
    {
        levelTitle.gameObject.SetActive(true);
        levelTitle.text = textToSet;
        this.ExecuteDelayed(DisableLevelTitle, 2f);
    }

    void DisableLevelTitle()
    {
        levelTitle.gameObject.SetActive(false);
    }

    public void SpinRoulette()
    {
        app.view.rouletteView.SpinRoulette();
    }

    public void PrepareHUDForBattleMode()
    {
        // Flexible heights of 0.6 and 0.4 give the top area 60% of the spare space during battle.
        // ChangeHUDPorpotionAndBringRouletteIn sets them back to 0.4 and 0.6.
        SetHeigthValues(topHUDLayout, .6f);
        SetHeigthValues(bottomHUDLayout,.4f);
        // The roulette is disabled first and then moved out; the return path mirrors this by
        // moving it in first and enabling it afterwards.
        app.InGamePlayNotify(MVCNotifications.Roulette.DisableRoulette);
        app.InGamePlayNotify(MVCNotifications.Roulette.MoveRouletteHUDOut);
    }

    public void SetHUDToBattleMode()
    {
        // These calls go through app.hudObjectReferences, which is this instance only after
        // WaitForApplication has run.
        app.hudObjectReferences.upperHUDManager.MoveUpperHUD(UIAnimationType.EnterScreen);
        app.hudObjectReferences.battleHUDManager.MoveBattleHUDIn();
        app.hudObjectReferences.battleHUDManager.StartHUDTimer();
    }

    public void ChangeHUDPorpotionAndBringRouletteIn()
    {
        SetHeigthValues(topHUDLayout, .4f);
        SetHeigthValues(bottomHUDLayout, .6f);
        app.InGamePlayNotify(MVCNotifications.Roulette.MoveRouletteHUDIn);
        app.InGamePlayNotify(MVCNotifications.Roulette.EnableRoulette);
    }

    /// <summary>
    /// Writes one value to flexible, min and preferred height alike. The min and preferred sizes
    /// are below one unit, so the flexible weights decide how the two areas split the space.
    /// </summary>
    void SetHeigthValues(LayoutElement layoutElement, float value)
    {
        layoutElement.flexibleHeight = value;
        layoutElement.minHeight = value;
        layoutElement.preferredHeight = value;
    }

    public void MoveHUDS(UIMovementAnimator uiMovement, UIAnimationType animationType, Direction direction)
    {
        uiMovement.animationType = animationType;
        uiMovement.direction = direction;
        uiMovement.StartUIMovement();
    }

    public void DisplayGuardianName(string guardianName)
    {
        guardianNameText.text = guardianName;
        guardianNameText.gameObject.SetActive(true);
    }

    public void ProceedToCheckpoint()
    {
        app.controller.InGameController.ContinueToCheckpoint();
        btnTapToContinue.SetActive(false);
    }

    public void ActivateTapToContinueButton()
    {
        btnTapToContinue.SetActive(true);
    }

    public void DisableRouletteButton()
    {
        // Hides the whole roulette GameObject, not only RouletteButton.
        roulette.gameObject.SetActive(false);
    }

    public void UpdateJackpotvalue()
    {
        // Counts from the number currently displayed, so the text must hold a plain integer or
        // Convert.ToInt32 throws. The target is the piggy bank value cast to int.
        int currentJackpotValue = System.Convert.ToInt32(jackpotValue.text);
        StartCoroutine(ValueIncreaser(jackpotValue, currentJackpotValue, (int)app.model.InGameplayModel.piggyBank));
    }

    public void BuySpins()
    {
        app.storeManager.PurchaseSpins();
    }

    public void PlayShootParticle()
    {
        // Acts only during battle: it emits a single shot particle and then sends the
        // battle-scoped shoot key.
        if (app.model.BattleModel.IsOnBattle)
        {
            app.view.enemyView.shootParticle.Emit(1);
            app.InGamePlayNotify(MVCNotifications.Battle.playerShoot);
        }
    }

    IEnumerator ValueIncreaser(Text textToUpdate, int initialValue, int endValue)
    {
        float _intervalValue = endValue - initialValue;
        float _timer = 0f;
        // The duration grows with the gap, and Mathf.Lerp clamps its factor to 0..1. A gap of 500
        // gives 0.5 + 2 × 0.5 = 1.5 seconds, gaps of 1000 or more take 2.5 seconds, and zero or
        // negative gaps take 0.5 seconds.
        float _timeLimit = Mathf.Lerp(.5f, 2.5f, (_intervalValue / 1000f));
        float _increasingValuePerFrame = Mathf.Floor(_intervalValue / (1f / Time.deltaTime));
        // The last pass can push _timer past _timeLimit. Lerp clamps the factor, and the line
        // after the loop writes endValue exactly.
        while(_timer < _timeLimit)
        {
            _timer += Time.deltaTime;
            // The factor is the share of the duration passed, so the count ends with it.
            textToUpdate.text = Mathf.FloorToInt(Mathf.Lerp(initialValue, endValue, _timer / _timeLimit)).ToString();
            yield return null;
        }
        textToUpdate.text = endValue.ToString();
        // The two save keys go out only after the count completes, savePlayerStopped first and
        // saveToDisk second; if the coroutine is stopped early, neither is sent.
        app.InGamePlayNotify(MVCNotifications.Save.savePlayerStopped);
        app.InGamePlayNotify(MVCNotifications.Save.saveToDisk);
    }
}
