// The Gameplay scene: the cameras and InGameObjectReferences, and the HUD canvas: HUDManager and
// every HUD manager it references (upper HUD, wheel, spin timer, progress slider, shops, battle
// HUD, settings, tutorial stripe). The HUD's widgets sit under gameplayHUD, hidden under the
// intro until InitializeGameplayHUDS switches it on; the managers and the wheel sit on objects
// that are always active (the scripts run coroutines on them and set the wheel up before that).
using UnityEngine;
using UnityEngine.UI;

static class GameplayScene
{
	// The wheel's slices, in order around it (ProjectConstant.SliceName).
	static readonly string[] Slices = { "Gold1", "Wish", "Gold2", "MoreSpins", "Gold3", "Guardian", "Gold4", "Gold5" };

	// What the MoreSpins slice gives.
	const int MoreSpinsValue = 5;

	public static void Setup ()
	{
		// ---- cameras and in-game references ----
		Camera mainCamera = Kit.Camera ("Main Camera", "MainCamera");
		mainCamera.transform.position = new Vector3 (0f, 0f, -10f);
		CameraManager cameraManager = mainCamera.gameObject.AddComponent<CameraManager> ();
		Camera hudCamera = Kit.Camera ("HUD Camera");
		hudCamera.orthographicSize = 5f;
		cameraManager.hudCamera = hudCamera;

		InGameObjectReferences references = Kit.Add<InGameObjectReferences> ("InGameObjects");
		references.cameraManager = cameraManager;
		references.canvasCamera = hudCamera;
		references.groundCollision = Kit.Add<Collider2D> ("Ground", references.transform);
		references.deadBody = Kit.Obj ("DeadBody", references.transform, false);
		references.projectile = GameResources.Prefab ("PlayerProjectile");
		references.projectileBlowParticles = GameResources.Prefab ("PlayerProjectileBlow");
		references.blueProjectile = GameResources.Prefab ("BlueProjectile");
		references.yellowProjectile = GameResources.Prefab ("YellowProjectile");
		references.greenProjectile = GameResources.Prefab ("GreenProjectile");
		references.blueProjectileBlowParticles = GameResources.Prefab ("BlueProjectileBlow");
		references.yellowProjectileBlowParticles = GameResources.Prefab ("YellowProjectileBlow");
		references.greenProjectileBlowParticles = GameResources.Prefab ("GreenProjectileBlow");

		// ---- HUD canvas ----
		Canvas canvas = Kit.Canvas ("GameplayCanvas");
		canvas.worldCamera = hudCamera;
		Transform c = canvas.transform;
		Transform managers = Kit.Obj ("HUDManagers", c).transform;
		GameObject gameplayHUD = Kit.Obj ("GameplayHUD", c, false);
		Transform popups = Kit.Obj ("Popups", c).transform;

		HUDManager hud = Kit.Add<HUDManager> ("HUDManager", managers);
		hud.canvas = canvas.gameObject;
		hud.gameplayHUD = gameplayHUD;
		hud.outOfScreenRect = Kit.Obj ("OutOfScreen", c).GetComponent<RectTransform> ();
		hud.outOfScreenRect.localPosition = new Vector3 (0f, -2000f, 0f);

		// Top and bottom halves, whose heights swap between exploring and battle.
		GameObject top = Kit.Obj ("TopHUD", gameplayHUD.transform);
		hud.topHUDLayout = top.AddComponent<LayoutElement> ();
		GameObject bottom = Kit.Obj ("BottomHUD", gameplayHUD.transform);
		hud.bottomHUDLayout = bottom.AddComponent<LayoutElement> ();

		// ---- upper HUD: moon and jackpot out of battle; the powers in battle ----
		UpperHUDManager upper = Kit.Add<UpperHUDManager> ("UpperHUDManager", managers);
		hud.upperHUDManager = upper;
		GameObject upperHUD = Kit.Obj ("UpperHUD", top.transform);
		upper.upperHUDRect = upperHUD.GetComponent<RectTransform> ();
		upper.uiMovement = Kit.Mover (upperHUD, canvas, Direction.Up);
		upper.outOfBattleHUD = Kit.Obj ("OutOfBattleHUD", upperHUD.transform);
		hud.moonSpine = Kit.SkeletonGraphic ("Moon", upper.outOfBattleHUD.transform);
		hud.jackpotValue = Kit.Label ("JackpotValue", upper.outOfBattleHUD.transform, "0");
		upper.inBattleHUD = Kit.Obj ("InBattleHUD", upperHUD.transform, false);
		upper.luckyPowerText = PowerRow ("LuckyPower", upper.inBattleHUD.transform);
		upper.yellowGuardianPowerText = PowerRow ("YellowPower", upper.inBattleHUD.transform);
		upper.blueGuardianPowerText = PowerRow ("BluePower", upper.inBattleHUD.transform);
		upper.greenGuardianPowerText = PowerRow ("GreenPower", upper.inBattleHUD.transform);
		upper.enemyPowerText = PowerRow ("EnemyPower", upper.inBattleHUD.transform);

		// ---- progress slider with its battle markers ----
		CheckpointSlider progress = Kit.Add<CheckpointSlider> ("CheckpointSlider", managers);
		hud.chekpointProgressionSlider = progress;
		progress.sliderComponent = Kit.Slider ("ProgressSlider", top.transform, 1f, 600f);
		progress.sliderRect = progress.sliderComponent.GetComponent<RectTransform> ();
		progress.fillImage = Kit.Add<Image> ("ProgressFill", progress.sliderComponent.transform);
		progress.icon = Kit.Add<Image> ("ProgressIcon", progress.sliderComponent.transform);
		progress.playerMarkerRect = Kit.Add<Image> ("PlayerMarker", progress.sliderComponent.transform).rectTransform;
		progress.markerBaseTransform = Kit.Obj ("MarkerBase", progress.sliderComponent.transform).transform;
		progress.hudMarker = GameResources.Prefab (GameSetup.BattleMarkerName);
		progress.sliderText = Kit.Label ("DistanceText", top.transform);
		progress.currentCheckpointText = Kit.Label ("CheckpointNumber", top.transform);
		progress.treesSprites = new[] { Kit.Sprite ("trees") };
		progress.markersPosition = new System.Collections.Generic.List<int> ();

		// ---- the wheel, its effects, its spin button and spins left ----
		// The wheel is outside gameplayHUD: its slices are set up (found among its active
		// children) before the HUD is switched on.
		Transform wheel = Kit.Obj ("Wheel", c).transform;
		GameObject roulette = Kit.Obj ("Roulette", wheel);
		roulette.AddComponent<Image> ();
		hud.roulette = roulette;
		hud.rouletteReference = roulette.AddComponent<Roulette> ();
		Kit.Mover (roulette, canvas, Direction.Down);
		foreach (string slice in Slices) {
			GameObject go = Kit.Obj (slice, roulette.transform);
			go.AddComponent<Image> ();
			go.AddComponent<Animator> ();
			SliceComponent component = go.AddComponent<SliceComponent> ();
			if (slice.StartsWith ("Gold"))
				Kit.Label (slice + "Value", go.transform);
			if (slice == "MoreSpins") {
				component.sliceData.sliceIntValue = MoreSpinsValue;
				component.sliceData.sliceTextValue = MoreSpinsValue.ToString ();
			}
		}
		hud.middleOfRouletteRect = Kit.Obj ("RouletteCenter", roulette.transform).GetComponent<RectTransform> ();
		hud.rouletteFXManager = ApplicationPrefab.Effects ("RouletteFX", wheel, true,
			"spin", "gold1", "gold2", "gold3", "gold4", "gold5", "wish", "guardian", "moreSpins", "upgrade", "jackpotValueIncrease", "jackpotWin");

		hud.RouletteButton = Kit.Button ("SpinButton", bottom.transform, hud.SpinRoulette);
		Kit.Mover (hud.RouletteButton.gameObject, canvas, Direction.Down);
		hud.spinsLeftText = Kit.Label ("SpinsLeftText", hud.RouletteButton.transform);

		// ---- spin timer, and the watch-ad button when spins run out ----
		SpinTimerHUDManager spinTimer = Kit.Add<SpinTimerHUDManager> ("SpinTimerHUDManager", managers);
		hud.spinTimerHUDManager = spinTimer;
		spinTimer.spinTimerText = Kit.Label ("SpinTimerText", bottom.transform);
		spinTimer.spinTimerSlider = Kit.Slider ("SpinTimerSlider", bottom.transform, 1f);
		spinTimer.fillImage = Kit.Add<Image> ("SpinTimerFill", spinTimer.spinTimerSlider.transform);
		spinTimer.originalColor = Color.white;
		spinTimer.watchAdButton = Kit.Button ("WatchAdButton", bottom.transform, spinTimer.CallAd, null, false).gameObject;
		spinTimer.arrowFX = Kit.ParticlesObject ("WatchAdArrow", bottom.transform, false);

		// ---- shops: wallet, guardians, buy spins ----
		hud.shopsHUDManager = ShopsHUD.Build (canvas, managers, bottom.transform, popups, true);
		hud.shopsHUDManager.buySpinsButton.onClick.AddListener (hud.BuySpins);
		hud.guardianHUDmanager = hud.shopsHUDManager.guardianHUDManager;

		// ---- battle HUD: timer, pointer, shoot button ----
		BattleHUDManager battle = Kit.Add<BattleHUDManager> ("BattleHUDManager", managers);
		hud.battleHUDManager = battle;
		GameObject battleHUD = Kit.Obj ("BattleHUD", c, false);
		battle.battleHUDUIAnimator = Kit.Mover (battleHUD, canvas, Direction.Down);
		battle.battleHUDEasing = Kit.Ease ();
		battle.timmerHUDText = Kit.Label ("BattleTimer", battleHUD.transform);
		battle.pointerRect = Kit.Obj ("Pointer", battleHUD.transform).GetComponent<RectTransform> ();
		battle.pointerShadowRect = Kit.Obj ("PointerShadow", battleHUD.transform).GetComponent<RectTransform> ();
		battle.shootButton = Kit.Button ("ShootButton", battleHUD.transform, hud.PlayShootParticle);

		// ---- the battle stripe, and the tutorial banner beside it ----
		GameObject stripe = Kit.Obj ("BattleStripe", c);
		ImageStripeManager stripeManager = stripe.AddComponent<ImageStripeManager> ();
		hud.imageStripeManager = stripeManager;
		stripeManager.imageRect = stripe.GetComponent<RectTransform> ();
		stripeManager.uiMovement = Kit.Mover (stripe, canvas, Direction.Right);
		Kit.SkeletonGraphic ("StripeSpine", stripe.transform);
		stripeManager.tutorialImage = TutorialBanner (c, stripeManager.CloseTutorial);
		Kit.Set (stripeManager, "tutorialSprites", new Sprite[0]);

		// ---- titles and notices ----
		hud.levelTitle = Kit.Label ("LevelTitle", c, "", false);
		hud.guardianNameText = Kit.Label ("RescuedGuardianName", c, "", false);
		hud.btnTapToContinue = Kit.Button ("TapToContinueButton", c, hud.ProceedToCheckpoint, null, false).gameObject;
		hud.tapToContinueText = Kit.Label ("TapToContinueText", hud.btnTapToContinue.transform).gameObject;
		hud.screenFader = Kit.Animator ("ScreenFader", c);

		// ---- settings: its button in the HUD, its panel over it ----
		hud.settingsHudManager = SettingsPanel (popups);
		GameObject settingsPanel = hud.settingsHudManager.gameObject;
		Kit.Button ("SettingsButton", top.transform, () => settingsPanel.SetActive (true));
	}

	static Text PowerRow (string name, Transform parent)
	{
		// Each power sits in a row that is hidden when its guardian is out.
		return Kit.Label (name, Kit.Obj (name + "Row", parent).transform);
	}

	/// <summary>
	/// A hidden banner (the image's parent, which shows and hides) holding the tutorial image; a
	/// tap on the image closes it, as the back key does.
	/// </summary>
	public static Image TutorialBanner (Transform parent, UnityEngine.Events.UnityAction onClose)
	{
		GameObject banner = Kit.Obj ("TutorialBanner", parent, false);
		return Kit.Button ("TutorialImage", banner.transform, onClose).image;
	}

	/// <summary>
	/// The hidden settings panel: its labels, the music and sound-effect toggles, a back button.
	/// </summary>
	static SettingsHUDManager SettingsPanel (Transform parent)
	{
		GameObject panel = Kit.Obj ("SettingsPanel", parent, false);
		SettingsHUDManager settings = panel.AddComponent<SettingsHUDManager> ();
		settings.musicOnSprite = Kit.Sprite ("music on");
		settings.musicOffSprite = Kit.Sprite ("music off");
		settings.sfxOnSprite = Kit.Sprite ("sound effects on");
		settings.sfxOffSprite = Kit.Sprite ("sound effects off");
		settings.settingsText = Kit.Label ("SettingsTitle", panel.transform);
		settings.muteMusicButton = Kit.Toggle ("MusicToggle", panel.transform, settings.OnMuteMusicClick);
		settings.muteMusicButton.image.sprite = settings.musicOnSprite;
		settings.musicText = Kit.Label ("MusicLabel", settings.muteMusicButton.transform);
		settings.muteSFXButton = Kit.Toggle ("SfxToggle", panel.transform, settings.OnMuteSfxClick);
		settings.muteSFXButton.image.sprite = settings.sfxOnSprite;
		settings.sfxText = Kit.Label ("SfxLabel", settings.muteSFXButton.transform);
		Button back = Kit.Button ("SettingsBackButton", panel.transform, settings.ClosePanel);
		settings.backText = Kit.Label ("SettingsBackLabel", back.transform);
		return settings;
	}
}
