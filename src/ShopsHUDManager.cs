/*
 * Runs the bottom shop HUD: the guardians panel and the wallet panel, which close each other,
 * their slide animations, the stardust counter and the shop buttons' enabled state. In the
 * Gameplay scene, opening either panel out of battle tells the in-game controller to disable the
 * roulette and move it out. ShopPanel.ClosePanel calls EnableRoulettte to bring it back and
 * re-enables the shops two seconds later. The wallet's four cash buttons are filled from the store
 * manager, and a product without a cost counts as unavailable.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.Purchasing;
using SmartLocalization;

public class ShopsHUDManager : MVCElement
{

	public ShopPanel shop;

	public ShopPanel wallet;

	public GuardiansHUDManager guardianHUDManager;

	public Sprite[] weaponsSprite;

	public Sprite backIcon;

	public Sprite shopIcon;

	public bool isShopActive = false;

	public bool isStoreActive = false;

	public UIMovementAnimator guardiansHUDAnim;

	public UIMovementAnimator walletHUDAnim;

	public Animator stardustValueAnimator;

	public Button buySpinsButton;

	/// <summary>
	/// An open wallet is closed first, so only one panel is shown at a time.
	/// </summary>
	public void OnClickGuardians ()
	{
		if ( wallet.isOpen )
		{
			wallet.button.interactable = true;
			wallet.ClosePanel ();
			SoundManagerModel.instance.PlaySoundEffect ( "ButtonPressGeneric" );
		}

		if ( !guardianHUDManager.isOpen )
		{
			guardianHUDManager.OpenPanel ();
			if ( !app.model.BattleModel.IsOnBattle )
			{
				DisableRoulettte ();
			}
			SoundManagerModel.instance.PlaySoundEffect ( "ButtonPressShop" );
		}

		// The checkpoint upgrade HUD stays hidden while a shop panel is open; ShopPanel.ClosePanel
		// shows it again.
		if ( app.scenesManager.currentScene == Scenes.CheckPoint )
		{
			FindObjectOfType<CheckpointHUDManager> ().upgradeGuardiansHUD.gameObject.SetActive ( false );
		}
	}

	public void OnClickWallet ()
	{
		SoundManagerModel.instance.PlaySoundEffect ( "ButtonPressWallet" );
		if ( guardianHUDManager.isOpen )
		{
			guardianHUDManager.ClosePanel ();
		}
	
		// The wallet button goes non-interactable even when the wallet is already open, so repeat
		// taps do nothing until ClosePanel re-enables it.
		wallet.button.interactable = false;
		if ( !wallet.isOpen )
		{
			wallet.OpenPanel ();
			// Refilled on every open, so prices and availability match the store at that moment.
			PopulateWalletShopValues ();
			if ( !app.model.BattleModel.IsOnBattle )
			{
				DisableRoulettte ();
			}
		}

		if ( app.scenesManager.currentScene == Scenes.CheckPoint )
		{
			FindObjectOfType<CheckpointHUDManager> ().upgradeGuardiansHUD.gameObject.SetActive ( false );
		}
	}

	public void PlayNotEnoughStartdustAnimation ()
	{
		SoundManagerModel.instance.PlaySoundEffect ( "NotEnoughMoney" );
		stardustValueAnimator.SetTrigger ( "Not" );
	}

	public void WinStartdustAnimation ()
	{
		stardustValueAnimator.SetTrigger ( "Win" );
	}

	/// <summary>
	/// Counts up from the number currently shown, so the wallet text must hold a plain integer for
	/// Convert.ToInt32; the coin total is cast to int.
	/// </summary>
	public void UpdateWalletTextValue ()
	{
		var currentCoins = app.model.PlayerModel.GetCurrentCoins ();
		var shownCoins = System.Convert.ToInt32 ( wallet.shopText.text );
		StartCoroutine ( ValueIncreaser ( wallet.shopText, shownCoins, ( int )currentCoins ) );
	}

	public void CloseBottomPanel ()
	{
		gameObject.SetActive ( false );
	}

	public void EnableAllShops ()
	{
		this.guardianHUDManager.EnableButton ();
		this.wallet.EnableButton ();
		this.buySpinsButton.interactable = true;
	}

	public void DisableAllShops ()
	{
		this.guardianHUDManager.DisableButton ();
		this.wallet.DisableButton ();
		this.buySpinsButton.interactable = false;
	}

	/// <summary>
	/// The wallet leaves to the right and the guardians HUD to the left; SendShopsIn brings them
	/// back from the same sides.
	/// </summary>
	public void SendShopsOut ()
	{
		walletHUDAnim.direction = Direction.Right;
		walletHUDAnim.animationType = UIAnimationType.ExitScreen;
		walletHUDAnim.StartUIMovement ();

		guardiansHUDAnim.direction = Direction.Left;
		guardiansHUDAnim.animationType = UIAnimationType.ExitScreen;
		guardiansHUDAnim.StartUIMovement ();
	}

	public void SendShopsIn ()
	{
		walletHUDAnim.direction = Direction.Right;
		walletHUDAnim.animationType = UIAnimationType.EnterScreen;
		walletHUDAnim.StartUIMovement ();

		guardiansHUDAnim.direction = Direction.Left;
		guardiansHUDAnim.animationType = UIAnimationType.EnterScreen;
		guardiansHUDAnim.StartUIMovement ();
	}

	public void EnableRoulettte ()
	{
		// Outside the Gameplay scene nothing happens, and the shops are not re-enabled here
		// either.
		if ( app.scenesManager.currentScene == Scenes.Gameplay )
		{
			app.InGamePlayNotify ( "roulette.Enable" );
			app.InGamePlayNotify ( "move.roulette.in" );
			// The shops come back two seconds after the roulette is told to move in.
			this.ExecuteDelayed ( EnableAllShops, 2f );
		}
	}

	private void DisableRoulettte ()
	{
		if ( app.scenesManager.currentScene == Scenes.Gameplay )
		{
			app.InGamePlayNotify ( "roulette.Disable" );
			app.InGamePlayNotify ( "move.roulette.out" );
		}
	}

	/// <summary>
	/// Each button's text and interactable state use the same product id, so an unavailable product
	/// shows the can't-connect text and can't be pressed.
	/// </summary>
	public void PopulateWalletShopValues ()
	{

		wallet.SetBackButtonText ();
		wallet.ChangePanelTitle ();
		wallet.button1.SetButtonText ( GetShopButtonText ( "rl_cash_1" ) );
		wallet.button1.interactable = IsProductAvailable ( "rl_cash_1" );

		wallet.button2.SetButtonText ( GetShopButtonText ( "rl_cash_2" ) );
		wallet.button2.interactable = IsProductAvailable ( "rl_cash_2" );

		wallet.button3.SetButtonText ( GetShopButtonText ( "rl_cash_3" ) );
		wallet.button3.interactable = IsProductAvailable ( "rl_cash_3" );

		wallet.button4.SetButtonText ( GetShopButtonText ( "rl_cash_4" ) );
		wallet.button4.interactable = IsProductAvailable ( "rl_cash_4" );
	}

	/// <summary>
	/// An available product shows the localized buy word, a line break, then its cost; otherwise it
	/// shows the can't-connect text.
	/// </summary>
	private string GetShopButtonText ( string productName )
	{
		string buy = LanguageManager.Instance.GetTextValue ( "buy" );
		string cantConnect = LanguageManager.Instance.GetTextValue ( "cantConnect" );

		if ( IsProductAvailable ( productName ) )
		{
			return buy + "\n" + app.storeManager.GetProductCost ( productName );
		}
		else
		{
			return cantConnect;
		}
	}

	private bool IsProductAvailable ( string productName )
	{
		return ( app.storeManager.GetProductCost ( productName ) != null );
	}

	/// <summary>
	/// The count-up runs from 0.5 to 2.5 seconds depending on the difference divided by 1000, with
	/// Lerp clamping the fraction. A gain of 200 takes 0.9 s, a gain of 1000 or more takes 2.5 s,
	/// and a decrease takes 0.5 s.
	/// </summary>
	private IEnumerator ValueIncreaser ( Text textToUpdate, int initialValue, int endValue )
	{
		float _intervalValue = endValue - initialValue;
		var _increasingValue = 0f;
		var _timer = 0f;
		var _timeLimit = Mathf.Lerp ( 0.5f, 2.5f, _intervalValue / 1000f );

		var _increasingValuePerFrame = Mathf.Floor ( _intervalValue / ( 1f / Time.deltaTime ) );

		while ( _timer < _timeLimit )
		{
			_timer += Time.deltaTime;
			// The fraction is the share of the duration passed, so the count ends with it.
			textToUpdate.text = ( Mathf.FloorToInt ( Mathf.Lerp ( initialValue, endValue, _timer / _timeLimit ) ) ).ToString ();
			yield return null;
		}

		// After the loop the text is set to the exact end value, whatever flooring produced on the
		// last frame.
		textToUpdate.text = endValue.ToString ();
	}

}
