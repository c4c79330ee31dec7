/*
 * A shop panel paired with its opener button. Opening shows the panel. Closing hides it, restores
 * the button, shows the checkpoint upgrade HUD again and, when out of battle, brings the gameplay
 * roulette back through ShopsHUDManager. The buy methods forward to the app's store manager, and
 * the title and back button get their text from localization keys.
 */
using UnityEngine;
using UnityEngine.UI;
using SmartLocalization;

public class ShopPanel : MVCElement
{

	// name
	public string name;

	// button
	public Button button;

	// panel
	public GameObject panel;

	// is open
	public bool isOpen = false;

	public Image buttonImage;

	public Text shopText;

	public Button button1;

	public Button button2;

	public Button button3;

	public Button button4;

	public Text panelTitle;

	public Button backButton;

	public bool hasTurnedToExit = false;

	/// <summary>
	/// Acts only while closed, which keeps isOpen matching the panel's active state.
	/// </summary>
	public void OpenPanel ()
	{
		if ( !isOpen )
		{
			panel.SetActive ( true );
			isOpen = true;
		}
	}

	public void ClosePanel ()
	{
		panel.SetActive ( false );
		// The roulette comes back only when the panel really was open and no battle is running, so
		// this check must run before isOpen is reset.
		if ( !app.model.BattleModel.IsOnBattle && isOpen )
		{
			FindObjectOfType<ShopsHUDManager> ().EnableRoulettte ();
		}
		isOpen = false;


		// At the checkpoint, this shows again the upgrade guardians HUD that ShopsHUDManager hides
		// while a shop panel is open.
		if ( app.scenesManager.currentScene == Scenes.CheckPoint )
		{
			FindObjectOfType<CheckpointHUDManager> ().upgradeGuardiansHUD.gameObject.SetActive ( true );
		}
		EnableButton ();
	}

	/// <summary>
	/// Skips an unassigned button; DisableButton has no such check.
	/// </summary>
	public void EnableButton ()
	{
		if ( button != null )
		{
			this.ChangeButtonColor ( Color.white );
			button.interactable = true;
		}
	}

	public void DisableButton ()
	{
		this.ChangeButtonColor ( Color.gray );
		button.interactable = false;
	}

	private void ChangeButtonColor ( Color color )
	{
		buttonImage.color = color;
	}

	public void ChangePanelTitle ()
	{
		string title = LanguageManager.Instance.GetTextValue ( "buyStarDust" );
		panelTitle.text = title;
	}

	private void ChangeButtonText ( Button button, string text )
	{
		button.SetButtonText ( text );
	}

	public void BuySpins ()
	{
		app.storeManager.PurchaseSpins ();
	}

	public void BuyCash1 ()
	{
		app.storeManager.PurchaseCash1 ();
	}

	public void BuyCash2 ()
	{
		app.storeManager.PurchaseCash2 ();
	}

	public void BuyCash3 ()
	{
		app.storeManager.PurchaseCash3 ();
	}

	public void BuyCash4 ()
	{
		app.storeManager.PurchaseCash4 ();
	}

	/// <summary>
	/// When backButton is unset, searches the direct children for "btnBack" and caches it. If
	/// several children match, the last one stays cached; if none match, nothing changes.
	/// </summary>
	public void SetBackButtonText ()
	{
		if ( backButton == null )
		{
			for ( int i = 0; i < transform.childCount; i++ )
			{
				if ( transform.GetChild ( i ).name == "btnBack" )
				{
					backButton = transform.GetChild ( i ).GetComponent <Button> ();
					backButton.SetButtonTextLocalizationKey ( "back" );
				}
			}
		}
		else
		{
			backButton.SetButtonTextLocalizationKey ( "back" );
		}
	}

}
