/// <summary>
/// The names the callers give the player's money; Wallet keeps them as one balance.
/// </summary>
public enum CurrencyType
{
	Coin,
	Fruit,
	Junk,
	Soft,
	SoftCurrency
}
