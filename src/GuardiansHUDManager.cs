/*
 * Drives the guardian HUD: three per-color GuardianHUD entries with buttons and ammo sliders, and
 * a summon panel that lists one color's guardian tiers with names, Spine skins, prices and buy
 * buttons. A click on a color stores it in currentGuardianColor, and FillPanelData rebuilds every
 * panel list from that shared field. The unlock count for that color is cached in
 * unlockedGuardians by CheckForGuardiansUnlocked and must be current before SetGuardianMaterial
 * runs. Update polls Escape and A each frame. If this panel is open the key closes it; otherwise
 * it closes tutorials, settings and shop, and on Android sends the app to the background when no
 * overlay was showing.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using SmartLocalization;
using Spine.Unity;
using UnityEngine.SceneManagement;
using Spine;

public class GuardiansHUDManager : MVCElement
{
    /// <summary>
    /// Per-color HUD entries: InitiateGuardiansHUD marks each unlocked or makes its HUD button
    /// non-interactive, and the slider methods write ammo range and value into their sliders.
    /// </summary>
    public GuardianHUD yellowHUD;
    public GuardianHUD blueHUD;
    public GuardianHUD greenHUD;

    public Text guardianPanelTitle;
    /// <summary>
    /// Filled by index: SetGuardianNames reads names[i] for each text, so the name list for every
    /// color must hold at least as many entries as this list.
    /// </summary>
    public List<Text> guardianNameText;
    /// <summary>
    /// Spine i gets the color prefix plus i+1, e.g. "Yellow2" at index 1; SetGuardianMaterial and
    /// DeactivateGuardiansSpine also expect a Button component on each spine's GameObject.
    /// </summary>
    public List<SkeletonGraphic> guardianSpines;
    /// <summary>
    /// EnableButton turns on the first N of these, N being the number of unlocked colors, so the
    /// order must follow the unlock order and N must not exceed Count.
    /// </summary>
    public List<Button> guardianButtons;
    public List<Text> guardianPrices;
    /// <summary>
    /// Set by the three OnClick handlers and read by every FillPanelData helper and by BuyGuardian;
    /// it holds the enum's default value until the first click.
    /// </summary>
    GuardiansColors currentGuardianColor;
    public Button backButton;

    /// <summary>
    /// Set by OpenPanel and ClosePanel and read by Update; CloseGuardianPanel leaves it unchanged.
    /// </summary>
    public bool isOpen;
    public UIMovementAnimator pnlGuardiansUIAnimator;

    /// <summary>
    /// Count of unlocked tiers for currentGuardianColor; SetGuardianMaterial enables that many
    /// spines starting at index 0.
    /// </summary>
    int unlockedGuardians;

    public Material disabledMaterial;
    public Material enabledMaterial;

    /// <summary>
    /// Escape is also what the Android back button reports in Unity, so both it and A act as back
    /// here.
    /// </summary>
    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.A))
        {
            // When the guardian panel is open it takes the key, and nothing else is closed in that
            // frame.
            if(isOpen)
            {
                ClosePanel();
            }
            else
            {
                // The check runs before the closes below, so the app is backgrounded only when no
                // tutorial was visible, shop and wallet were closed, the scene is not CheckPoint
                // and settings were inactive; otherwise the key just closes the overlay.
                if(app.hudObjectReferences != null && !app.hudObjectReferences.imageStripeManager.tutorialImage.transform.parent.gameObject.activeInHierarchy)
                {
                    if(!app.hudObjectReferences.shopsHUDManager.shop.isOpen && !app.hudObjectReferences.shopsHUDManager.wallet.isOpen)
                    {
                        if(Application.platform == RuntimePlatform.Android && SceneManager.GetActiveScene().name != "CheckPoint" && !app.hudObjectReferences.settingsHudManager.gameObject.activeInHierarchy)
                        {
                            // Calls moveTaskToBack(true) on the current Android activity through
                            // JNI, which moves the app to the background without finishing it.
                            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
                            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
                            bool bk = jo.Call<bool>("moveTaskToBack", true);
                        }
                    }
                }

                // Runs even in the frame the app was backgrounded, so overlays end up closed
                // either way.
                if(app.hudObjectReferences != null)
                {
                    app.hudObjectReferences.imageStripeManager.CloseTutorial();
                    app.hudObjectReferences.settingsHudManager.ClosePanel();
                    // Only an open wallet is closed: closing re-enables its button, which a spin keeps off.
                    if(app.hudObjectReferences.shopsHUDManager.shop.isOpen)
                        app.hudObjectReferences.shopsHUDManager.shop.ClosePanel();
                }

                // In the CheckPoint scene the checkpoint tutorial and shop panel are closed too;
                // these lookups need a main camera with CheckpointHUDManager and a ShopPanel
                // present.
                if(SceneManager.GetActiveScene().name == "CheckPoint")
                {
                    Camera.main.GetComponent<CheckpointHUDManager>().imageStripeManager.CloseTutorial();
                    FindObjectOfType<ShopPanel>().ClosePanel();
                    FindObjectOfType<CheckpointHUDManager>().ExitTutorial();
                }
            }
        }

    }

    /// <summary>
    /// Only shows the panel; its contents are filled by the OnClick handlers through FillPanelData.
    /// </summary>
    public void OpenPanel()
    {
        pnlGuardiansUIAnimator.gameObject.SetActive(true);
        isOpen = true;
    }

    /// <summary>
    /// Besides hiding the panel, it re-enables the roulette unless a battle is running, and in the
    /// CheckPoint scene shows the upgrade HUD again.
    /// </summary>
    public void ClosePanel()
    {
        pnlGuardiansUIAnimator.gameObject.SetActive(false);
        isOpen = false;

        // open roulette after closing the panel
        if(!app.model.BattleModel.IsOnBattle)
        {
            FindObjectOfType<ShopsHUDManager>().EnableRoulettte();
        }

        if(app.scenesManager.currentScene == Scenes.CheckPoint)
        {
            FindObjectOfType<CheckpointHUDManager>().upgradeGuardiansHUD.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Example: with 2 unlocked colors, buttons 0 and 1 become interactable and button 2 keeps its
    /// state. This method only enables buttons; DisableButton turns all of them off.
    /// </summary>
    public void EnableButton()
    {
        int numberOfButtonsToActivate = app.model.GuardiansModel.NumberOfUnlockedColors();
        for (int i = 0; i < numberOfButtonsToActivate; i++)
        {   
            guardianButtons[i].interactable = true;
        }
    }

    private void ChangeButtonColor(Color color)
    {
    }

    public void DisableButton()
    {
        for (int i = 0; i < guardianButtons.Count; i++)
        {   
            guardianButtons[i].interactable = false;
        }
    }
	
	/// <summary>
	/// For each color it either marks the HUD unlocked and refreshes slider range and ammo, or
	/// disables that HUD's button. The slider helpers update all three colors on every call, so one
	/// unlocked color is enough for a full refresh. It ends by enabling the panel buttons for the
	/// unlocked colors.
	/// </summary>
	public void InitiateGuardiansHUD()
	{
        if(app.model.GuardiansModel.isYellowGuardianUnlocked())
		{
			yellowHUD.unlocked = true;
			SetSliderMaxValue();
			SetAmmoSliderCurrentValue();
		}
		else
		{
			ActivateSlideHUD(yellowHUD, false);
		}

		if(app.model.GuardiansModel.isBlueGuardianUnlocked())
		{
			blueHUD.unlocked = true;
			SetSliderMaxValue();
			SetAmmoSliderCurrentValue();
		}
		else
		{
			ActivateSlideHUD(blueHUD, false);
		}
		
		if(app.model.GuardiansModel.isGreenGuardianUnlocked())
		{
			greenHUD.unlocked = true;
			SetSliderMaxValue();
			SetAmmoSliderCurrentValue();
		}
		else
		{
			ActivateSlideHUD(greenHUD, false);
		}

        EnableButton();
	}

	/// <summary>
	/// Only changes the button's interactable flag; the HUD's unlocked field is not touched.
	/// </summary>
	void ActivateSlideHUD(GuardianHUD guardianHUD, bool interactable)
	{
		guardianHUD.guardianHUDButton.interactable = interactable;
	}
	
	/// <summary>
	/// Walks every guardian in the model and writes its ammo into the slider of its color; if two
	/// guardians share a color, the later one in the list wins.
	/// </summary>
	public void SetAmmoSliderCurrentValue()
	{
		for (int i = 0; i < app.model.GuardiansModel.Guardians.Count; i++)
		{
            if(app.model.GuardiansModel.Guardians[i].guardianColor == GuardiansColors.yellow)
			{
				yellowHUD.guardianSlider.value = app.model.GuardiansModel.Guardians[i].ammo;
			}
			else if(app.model.GuardiansModel.Guardians[i].guardianColor == GuardiansColors.blue)
			{
				blueHUD.guardianSlider.value = app.model.GuardiansModel.Guardians[i].ammo;
			}
			else if(app.model.GuardiansModel.Guardians[i].guardianColor == GuardiansColors.green)
			{
				greenHUD.guardianSlider.value = app.model.GuardiansModel.Guardians[i].ammo;
			}
		}
	}
	
	/// <summary>
	/// The single guardianAmmo value from game data is the maximum for all three sliders. This must
	/// run before SetAmmoSliderCurrentValue, because a Unity Slider clamps its value to the current
	/// maximum.
	/// </summary>
	void SetSliderMaxValue()
	{
        int ammo = app.model.InGameplayModel.jsonData.gameData.guardianAmmo;
		yellowHUD.guardianSlider.maxValue = ammo;
		blueHUD.guardianSlider.maxValue = ammo;
		greenHUD.guardianSlider.maxValue = ammo;
	}

    /// <summary>
    /// Each color handler stores its color and rebuilds the summon panel for it.
    /// </summary>
    public void OnClickYellow()
    {
        currentGuardianColor = GuardiansColors.yellow;
        FillPanelData();
    }

    public void OnClickBlue()
    {
        currentGuardianColor = GuardiansColors.blue;
        FillPanelData();
    }

    public void OnClickGreen()
    {
        currentGuardianColor = GuardiansColors.green;
        FillPanelData();
    }

    /// <summary>
    /// Order matters: DeactivateGuardiansSpine gives every spine the disabled material and turns
    /// its button off, then SetGuardianMaterial re-enables only the first unlockedGuardians spines.
    /// The count is already current because SetGuardianSpines calls CheckForGuardiansUnlocked. The
    /// guardians view is then shown through ShopsHUDManager.OnClickGuardians.
    /// </summary>
    void FillPanelData()
    {
        DeactivateGuardiansSpine();
        ChangePanelTitle();
        SetGuardianNames();
        SetGuardianSpines();
        SetGuardianMaterial();
        SetGuardiansPrices();
        // Same result as the call inside SetGuardianSpines, since currentGuardianColor has not
        // changed in between.
        CheckForGuardiansUnlocked();

        FindObjectOfType<ShopsHUDManager>().OnClickGuardians();
        SetBackButtonText();
    }

    void ChangePanelTitle()
    {
        string title = LanguageManager.Instance.GetTextValue("summonGuardians");
        guardianPanelTitle.text = title;
    }

    /// <summary>
    /// Skin names are the color prefix plus a 1-based index: with yellow selected and three spines
    /// they become Yellow1, Yellow2 and Yellow3. Each spine is reloaded so its new initial skin
    /// takes effect.
    /// </summary>
    void SetGuardianSpines()
    {
        string skinName = GetGuardianSkinName();
        
        CheckForGuardiansUnlocked();
       
        for (int i = 0; i < guardianSpines.Count; i++)
        {
            string finalSkinName = skinName+(i+1);
            guardianSpines[i].initialSkinName = finalSkinName;
            ReloadSkin(guardianSpines[i]);
        }
    }

    /// <summary>
    /// Clearing the SkeletonDataAsset discards its cached skeleton data, so Initialize(true)
    /// rebuilds the skeleton and applies the initialSkinName set just before.
    /// </summary>
    void ReloadSkin(SkeletonGraphic skeletonGraphic)
    {
        AtlasAsset[] arrAtlasAssets = skeletonGraphic.skeletonDataAsset.atlasAssets;
        
        List<AtlasAsset> lstAtlasAssets = new List<AtlasAsset>();
        
        for (int i = 0; i < arrAtlasAssets.Length; i++)
        {
            lstAtlasAssets.Add(arrAtlasAssets[i]);
        }
        
        for (int i = 0; i < lstAtlasAssets.Count; i++)
        {
            if (lstAtlasAssets != null)
                lstAtlasAssets.Clear();
        }

        skeletonGraphic.skeletonDataAsset.Clear();
        skeletonGraphic.Initialize(true);
    }

    /// <summary>
    /// Indexes spines from 0 up to unlockedGuardians, so that count must not exceed
    /// guardianSpines.Count.
    /// </summary>
    void SetGuardianMaterial()
    {
        for (int i = 0; i < unlockedGuardians; i++)
        {
            guardianSpines[i].material = enabledMaterial;
            guardianSpines[i].GetComponent<Button>().interactable = true;
        }
    }

    /// <summary>
    /// number comes from the tier button; the purchase goes to the store manager for the color
    /// currently shown in the panel.
    /// </summary>
    public void BuyGuardian(int number)
    {
        app.storeManager.BuyGuardian(currentGuardianColor, number);
    }

    /// <summary>
    /// Maps the selected color to the skin prefix that SetGuardianSpines combines with a tier
    /// index.
    /// </summary>
    string GetGuardianSkinName()
    {
        string skinName = string.Empty;
        if(currentGuardianColor == GuardiansColors.blue)
        {
            skinName = "Blue";
        }
        else if(currentGuardianColor == GuardiansColors.yellow)
        {
            skinName = "Yellow";
        }
        else if(currentGuardianColor == GuardiansColors.green)
        {
            skinName = "Green";
        }
        return skinName;
    }

    void SetGuardianNames()
    {
        List<string> names = GetNamesList();
        for (int i = 0; i < guardianNameText.Count; i++)
        {
            guardianNameText[i].text = names[i];
        }
    }

    /// <summary>
    /// Yellow, blue and green map to guardian1Name, guardian2Name and guardian3Name; any other
    /// value falls through to the green list.
    /// </summary>
    List<string> GetNamesList()
    {
        List<string> names;

        if(currentGuardianColor == GuardiansColors.blue)
        {
            names = app.model.InGameplayModel.jsonData.gameData.guardian2Name; 
        }
        else if(currentGuardianColor == GuardiansColors.yellow)
        {
            names = app.model.InGameplayModel.jsonData.gameData.guardian1Name;
        }
        else
        {
            names = app.model.InGameplayModel.jsonData.gameData.guardian3Name;
        }
        return names;
    }

    /// <summary>
    /// Every tier shows the same guardianSummonCost from game data.
    /// </summary>
    void SetGuardiansPrices()
    {
        string price;
        for (int i = 0; i < guardianPrices.Count; i++)
        {
            price = app.model.InGameplayModel.jsonData.gameData.guardianSummonCost.ToString();
            guardianPrices[i].text = price;
        }
    }

    /// <summary>
    /// For a color outside the three, unlockedGuardians keeps its previous value.
    /// </summary>
    void CheckForGuardiansUnlocked()
    {
        if(currentGuardianColor == GuardiansColors.blue)
        {
            unlockedGuardians = app.model.GuardiansModel.GetUnlockedBlueGuardiansNumber();
        }
        else if(currentGuardianColor == GuardiansColors.yellow)
        {
            unlockedGuardians = app.model.GuardiansModel.GetUnlockedYellowGuardiansNumber();
        }
        else if(currentGuardianColor == GuardiansColors.green)
        {
            unlockedGuardians = app.model.GuardiansModel.GetUnlockedGreenGuardiansNumber();
        }
    }

    /// <summary>
    /// Hides the panel and resets every spine to disabled, without changing isOpen, re-enabling the
    /// roulette or touching the checkpoint HUD as ClosePanel does.
    /// </summary>
    public void CloseGuardianPanel()
    {
        pnlGuardiansUIAnimator.gameObject.SetActive(false);
        DeactivateGuardiansSpine();
    }

    void DeactivateGuardiansSpine()
    {
        for (int i = 0; i < guardianSpines.Count; i++)
        {
            guardianSpines[i].material = disabledMaterial;
            guardianSpines[i].GetComponent<Button>().interactable = false;
        }
    }

    /// <summary>
    /// The label is the localized "back" text.
    /// </summary>
    public void SetBackButtonText()
    {
        string text = LanguageManager.Instance.GetTextValue("back");
        backButton.SetButtonText(text);
    }
}
