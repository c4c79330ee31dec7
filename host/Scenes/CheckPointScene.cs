// The CheckPoint scene: CheckpointHUDManager on the main camera (where GuardiansHUDManager looks
// for it), the three UpgradeHUD panels, the guardians' animators, the ready and watch-ad buttons,
// the tutorial stripe and the shops HUD.
using UnityEngine;
using UnityEngine.UI;

static class CheckPointScene
{
	/// <summary>
	/// The steps run in this order: camera, room, then canvas. The canvas gets its three containers
	/// before ShopsHUD.Build receives them.
	/// </summary>
	public static void Setup ()
	{
		Camera mainCamera = Kit.Camera ("Main Camera", "MainCamera");
		// With the default rotation the camera looks along +z, so content at z = 0 lies in front
		// of it.
		mainCamera.transform.position = new Vector3 (0f, 0f, -10f);
		CheckpointHUDManager checkpoint = mainCamera.gameObject.AddComponent<CheckpointHUDManager> ();

		// The guardians who gather at the checkpoint, hidden until they arrive.
		Transform room = Kit.Obj ("Room").transform;
		// Each colour gets GameSetup.GuardiansPerColor hidden animators, each with a particle
		// child.
		checkpoint.yellowGuardians = Guardians ("Yellow", room);
		checkpoint.blueGuardians = Guardians ("Blue", room);
		checkpoint.greenGuardians = Guardians ("Green", room);
		checkpoint.yellowLevelUpFX = Kit.ParticlesObject ("YellowLevelUpFX", room);
		checkpoint.blueLevelUpFX = Kit.ParticlesObject ("BlueLevelUpFX", room);
		checkpoint.greenLevelUpFX = Kit.ParticlesObject ("GreenLevelUpFX", room);
		checkpoint.checkpointSpine = Kit.Animator ("CheckpointSpine", room);
		checkpoint.jackpotParticles = Kit.ParticlesObject ("JackpotParticles", room);

		Canvas canvas = Kit.Canvas ("CheckpointCanvas");
		Transform c = canvas.transform;
		Transform managers = Kit.Obj ("HUDManagers", c).transform;
		Transform widgets = Kit.Obj ("CheckpointHUD", c).transform;
		// Popups is added after the widgets, so the UI draws it over them.
		Transform popups = Kit.Obj ("Popups", c).transform;

		// ---- the upgrade panels, hidden while a shop is open ----
		checkpoint.upgradeGuardiansHUD = Kit.Obj ("UpgradeGuardiansHUD", widgets);
		// All three panels and the title sit under this object, so hiding it hides them together.
		Transform upgrades = checkpoint.upgradeGuardiansHUD.transform;
		checkpoint.upgradeGuardianText = Kit.Label ("UpgradeGuardiansTitle", upgrades);
		checkpoint.yellowHUD = UpgradePanel (checkpoint, GuardiansColors.yellow, "Yellow", upgrades);
		checkpoint.blueHUD = UpgradePanel (checkpoint, GuardiansColors.blue, "Blue", upgrades);
		checkpoint.greenHUD = UpgradePanel (checkpoint, GuardiansColors.green, "Green", upgrades);

		// Both buttons are created with empty label text.
		checkpoint.readyButton = Kit.Button ("ReadyButton", widgets, checkpoint.LeaveCheckPoint, "");
		checkpoint.watchAdButton = Kit.Button ("WatchAdButton", widgets, checkpoint.ShowCheckPointAd, "");
		checkpoint.adPopUp = Kit.Obj ("AdPopUp", popups, false);

		ShopsHUDManager shops = ShopsHUD.Build (canvas, managers, widgets, popups, false);
		// The checkpoint and the shops' wallet share one text object, so a write from either side
		// shows in both.
		checkpoint.walletText = shops.wallet.shopText;

		GameObject stripe = Kit.Obj ("TutorialStripe", c);
		ImageStripeManager stripeManager = stripe.AddComponent<ImageStripeManager> ();
		stripeManager.imageRect = stripe.GetComponent<RectTransform> ();
		stripeManager.uiMovement = Kit.Mover (stripe, canvas, Direction.Right);
		Kit.SkeletonGraphic ("StripeSpine", stripe.transform);
		// Closing the room tutorial also lets the guardians waiting on it arrive.
		stripeManager.tutorialImage = GameplayScene.TutorialBanner (c, () => {
			// The stripe closes first, then the checkpoint leaves the tutorial.
			stripeManager.CloseTutorial ();
			checkpoint.ExitTutorial ();
		});
		Kit.Set (stripeManager, "tutorialSprites", new Sprite[0]);
		checkpoint.imageStripeManager = stripeManager;

		// The fader is added as the canvas's last child at this point, after the stripe and the
		// banner, so it draws over them.
		checkpoint.screenFader = Kit.Animator ("ScreenFader", c);
	}

	static Animator[] Guardians (string color, Transform parent)
	{
		Animator[] guardians = new Animator[GameSetup.GuardiansPerColor];
		for (int i = 0; i < guardians.Length; i++) {
			// Names are 1-based; for example, "Blue" gives "BlueGuardian1", "BlueGuardian2" and so
			// on.
			guardians [i] = Kit.Animator (color + "Guardian" + (i + 1), parent, false);
			Kit.Particles (color + "Guardian" + (i + 1) + "FX", guardians [i].transform);
		}
		return guardians;
	}

	static UpgradeHUD UpgradePanel (CheckpointHUDManager checkpoint, GuardiansColors color, string name, Transform parent)
	{
		UpgradeHUD panel = Kit.Add<UpgradeHUD> (name + "Upgrade", parent);
		panel.guardianColor = color;
		panel.upgradeSlider = Kit.Slider (name + "UpgradeBar", panel.transform, 1f);
		// The lambda captures its own panel, so each button upgrades only that colour's panel.
		panel.upgradeButton = Kit.Button (name + "UpgradeButton", panel.transform, () => checkpoint.UpgradeItem (panel), "");
		panel.attackValueText = Kit.Label (name + "Attack", panel.transform);
		panel.fruitFX = Kit.ParticlesObject (name + "FruitFX", panel.transform);
		// upgradeFX holds a prefab from GameResources, not a child object of the panel.
		panel.upgradeFX = GameResources.Prefab ("UpgradeFX");
		return panel;
	}
}
