using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Buys the store's products through Unity IAP, and spends the wallet on summoning and upgrading
/// guardians. Only a purchase the store completes as paid sends the notification that grants it.
/// </summary>
public class StoreManager : IStoreListener
{
	public MVCApplication app;

	private IStoreController storeController;

	private const string spinsProduct = "rl_spins";

	public StoreManager ()
	{
		var builder = ConfigurationBuilder.Instance ( StandardPurchasingModule.Instance () );
		builder.AddProduct ( "rl_cash_1", ProductType.Consumable );
		builder.AddProduct ( "rl_cash_2", ProductType.Consumable );
		builder.AddProduct ( "rl_cash_3", ProductType.Consumable );
		builder.AddProduct ( "rl_cash_4", ProductType.Consumable );
		builder.AddProduct ( spinsProduct, ProductType.Consumable );
		UnityPurchasing.Initialize ( this, builder );
	}

	/// <summary>
	/// The store's localized price, or null while the store has none.
	/// </summary>
	public string GetProductCost ( string productId )
	{
		if ( storeController == null )
			return null;

		return storeController.products.WithID ( productId ).metadata.localizedPriceString;
	}

	public void PurchaseCash1 ()
	{
		Purchase ( "rl_cash_1" );
	}

	public void PurchaseCash2 ()
	{
		Purchase ( "rl_cash_2" );
	}

	public void PurchaseCash3 ()
	{
		Purchase ( "rl_cash_3" );
	}

	public void PurchaseCash4 ()
	{
		Purchase ( "rl_cash_4" );
	}

	public void PurchaseSpins ()
	{
		Purchase ( spinsProduct );
	}

	private void Purchase ( string productId )
	{
		if ( storeController != null )
			storeController.InitiatePurchase ( productId );
	}

	/// <summary>
	/// Pays the summon cost and brings the guardian in (or swaps it, or refills its ammo) the way a
	/// wheel result does; without enough funds nothing is paid and the not-enough animation plays.
	/// </summary>
	public void BuyGuardian ( GuardiansColors guardianColor, int guardianNumber )
	{
		var shopsHUD = Object.FindObjectOfType<ShopsHUDManager> ();

		if ( Pay ( CurrencyType.Junk, app.model.InGameplayModel.jsonData.gameData.guardianSummonCost ) )
		{
			Object.FindObjectOfType<GuardiansController> ().GetUnlockedGuardian ( guardianColor, guardianNumber );
			shopsHUD.UpdateWalletTextValue ();
		}
		else
		{
			shopsHUD.PlayNotEnoughStartdustAnimation ();
		}
	}

	/// <summary>
	/// Pays the colour's fruit cost for its current level, from the same tables the checkpoint
	/// shows on the upgrade buttons, and tells whether it was paid.
	/// </summary>
	public bool BuyGuardianExpertise ( GuardiansColors guardianColor )
	{
		var gameData = app.model.InGameplayModel.jsonData.gameData;
		int cost;

		if ( guardianColor == GuardiansColors.blue )
			cost = gameData.guardian2FruitCost [ app.model.GuardiansModel.blueGuardian.progression.CurrentLevel ];
		else if ( guardianColor == GuardiansColors.yellow )
			cost = gameData.guardian1FruitCost [ app.model.GuardiansModel.yellowGuardian.progression.CurrentLevel ];
		else
			cost = gameData.guardian3FruitCost [ app.model.GuardiansModel.greenGuardian.progression.CurrentLevel ];

		if ( !Pay ( CurrencyType.Fruit, cost ) )
			return false;

		Object.FindObjectOfType<ShopsHUDManager> ().UpdateWalletTextValue ();
		return true;
	}

	private bool Pay ( CurrencyType currencyType, float cost )
	{
		var wallet = app.model.PlayerModel.playerWallet;

		if ( wallet.GetCurrencyByEnum ( currencyType ).currencyFunds < cost )
			return false;

		wallet.RemoveFunds ( currencyType, cost );
		return true;
	}

	#region IStoreListener

	public void OnInitialized ( IStoreController controller, IExtensionProvider extensions )
	{
		storeController = controller;
	}

	public void OnInitializeFailed ( InitializationFailureReason error )
	{
		Debug.Log ( "Store not initialized: " + error );
	}

	public PurchaseProcessingResult ProcessPurchase ( PurchaseEventArgs e )
	{
		switch ( e.purchasedProduct.definition.id )
		{
			case "rl_cash_1":
				app.InGamePlayNotify ( MVCNotifications.Store.dlCash1 );
				break;
			case "rl_cash_2":
				app.InGamePlayNotify ( MVCNotifications.Store.dlCash2 );
				break;
			case "rl_cash_3":
				app.InGamePlayNotify ( MVCNotifications.Store.dlCash3 );
				break;
			case "rl_cash_4":
				app.InGamePlayNotify ( MVCNotifications.Store.dlCash4 );
				break;
			case spinsProduct:
				app.InGamePlayNotify ( MVCNotifications.Store.buyFiftySpins );
				break;
		}
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed ( Product i, PurchaseFailureReason p )
	{
		Debug.Log ( "Purchase of " + i.definition.id + " failed: " + p );
	}

	#endregion
}
