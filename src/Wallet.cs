using System;

/// <summary>
/// The player's money. Every CurrencyType name is the same balance: wheel gold (Soft), packs and
/// ads (Junk), the checkpoint's upgrade money (Fruit), game over (SoftCurrency) and the save (Coin).
/// It is saved with the player model's coins.
/// </summary>
[Serializable]
public class Wallet
{
	Currency currency = new Currency ();

	public Currency GetCurrencyByEnum (CurrencyType currencyType)
	{
		return currency;
	}

	public void AddFunds (CurrencyType currencyType, float amount)
	{
		currency.SetFunds (currency.currencyFunds + amount);
	}

	public void RemoveFunds (CurrencyType currencyType, float amount)
	{
		currency.SetFunds (currency.currencyFunds - amount);
	}

	public void SaveCurrencyData (CurrencyType currencyType)
	{
		PlayerPrefsManager.StoreFloatInMemory (PlayerModelSave.PlayerCurrentCoins.ToString (), currency.currencyFunds, Files.MVCModelData_Encrypted);
	}

	public void LoadCurrencyData (CurrencyType currencyType)
	{
		currency.SetFunds (PlayerPrefsManager.GetFloatInMemory (PlayerModelSave.PlayerCurrentCoins.ToString (), Files.MVCModelData_Encrypted));
	}
}
