// The shops HUD that the Gameplay and CheckPoint scenes both hold: the wallet (its button, value and
// stardust shop panel), the guardians (a button and ammo bar per colour, and the summon panel), and
// the ShopsHUDManager over them.
using System.Collections.Generic;
using Spine.Unity;
using UnityEngine;
using UnityEngine.UI;

static class ShopsHUD
{
	/// <summary>
	/// Builds the managers under `managers` (always active) and the widgets under `widgets` and
	/// `popups`; with buySpins, also the buy-spins button.
	/// </summary>
	public static ShopsHUDManager Build (Canvas canvas, Transform managers, Transform widgets, Transform popups, bool buySpins)
	{
		ShopsHUDManager shops = Kit.Add<ShopsHUDManager> ("ShopsHUDManager", managers);
		shops.weaponsSprite = new Sprite[0];
		shops.backIcon = Kit.Sprite ("back icon");
		shops.shopIcon = Kit.Sprite ("shop icon");

		// ---- wallet: its button (right side) and its stardust panel ----
		GameObject walletGroup = Kit.Obj ("WalletGroup", widgets);
		shops.walletHUDAnim = Kit.Mover (walletGroup, canvas, Direction.Right);

		ShopPanel wallet = Kit.Add<ShopPanel> ("WalletShop", managers);
		wallet.name = "wallet";
		wallet.button = Kit.Button ("WalletButton", walletGroup.transform, shops.OnClickWallet);
		wallet.buttonImage = wallet.button.image;
		wallet.shopText = Kit.Label ("WalletValue", wallet.button.transform, "0");
		shops.stardustValueAnimator = wallet.shopText.gameObject.AddComponent<Animator> ();

		GameObject walletPanel = Kit.Obj ("WalletPanel", popups, false);
		wallet.panel = walletPanel;
		wallet.panelTitle = Kit.Label ("WalletTitle", walletPanel.transform);
		wallet.button1 = Kit.Button ("Cash1Button", walletPanel.transform, wallet.BuyCash1, "");
		wallet.button2 = Kit.Button ("Cash2Button", walletPanel.transform, wallet.BuyCash2, "");
		wallet.button3 = Kit.Button ("Cash3Button", walletPanel.transform, wallet.BuyCash3, "");
		wallet.button4 = Kit.Button ("Cash4Button", walletPanel.transform, wallet.BuyCash4, "");
		wallet.backButton = Kit.Button ("WalletBackButton", walletPanel.transform, wallet.ClosePanel, "");
		shops.wallet = wallet;

		// The shop the back key closes is the wallet.
		shops.shop = wallet;

		if (buySpins)
			shops.buySpinsButton = Kit.Button ("BuySpinsButton", walletGroup.transform, null);

		// ---- guardians: a button with an ammo bar per colour (left side), and the summon panel ----
		GuardiansHUDManager guardians = Kit.Add<GuardiansHUDManager> ("GuardiansHUDManager", managers);
		shops.guardianHUDManager = guardians;
		GameObject guardianGroup = Kit.Obj ("GuardianButtons", widgets);
		shops.guardiansHUDAnim = Kit.Mover (guardianGroup, canvas, Direction.Left);

		guardians.yellowHUD = GuardianButton ("Yellow", guardianGroup.transform, guardians.OnClickYellow);
		guardians.blueHUD = GuardianButton ("Blue", guardianGroup.transform, guardians.OnClickBlue);
		guardians.greenHUD = GuardianButton ("Green", guardianGroup.transform, guardians.OnClickGreen);
		guardians.guardianButtons = Kit.List (guardians.yellowHUD.guardianHUDButton, guardians.blueHUD.guardianHUDButton, guardians.greenHUD.guardianHUDButton);

		GameObject panel = Kit.Obj ("GuardiansPanel", popups, false);
		guardians.pnlGuardiansUIAnimator = Kit.Mover (panel, canvas, Direction.Left);
		guardians.guardianPanelTitle = Kit.Label ("GuardiansTitle", panel.transform);
		guardians.guardianSpines = new List<SkeletonGraphic> ();
		guardians.guardianNameText = new List<Text> ();
		guardians.guardianPrices = new List<Text> ();
		for (int i = 1; i <= GameSetup.GuardiansPerColor; i++) {
			int number = i;
			SkeletonGraphic spine = Kit.SkeletonGraphic ("Guardian" + i, panel.transform);
			spine.gameObject.AddComponent<Button> ().onClick.AddListener (() => guardians.BuyGuardian (number));
			guardians.guardianSpines.Add (spine);
			guardians.guardianNameText.Add (Kit.Label ("Guardian" + i + "Name", spine.transform));
			guardians.guardianPrices.Add (Kit.Label ("Guardian" + i + "Price", spine.transform));
		}
		guardians.backButton = Kit.Button ("GuardiansBackButton", panel.transform, guardians.ClosePanel, "");
		guardians.disabledMaterial = Kit.Material ("Disabled");
		guardians.enabledMaterial = Kit.Material ("Enabled");

		return shops;
	}

	static GuardianHUD GuardianButton (string color, Transform parent, UnityEngine.Events.UnityAction onClick)
	{
		Button button = Kit.Button (color + "GuardianButton", parent, onClick);
		Slider ammo = Kit.Slider (color + "AmmoBar", button.transform, 1f);
		return new GuardianHUD { guardianHUDButton = button, guardianSlider = ammo };
	}
}
