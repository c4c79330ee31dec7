using System;

/// <summary>
/// A balance of the wallet.
/// </summary>
[Serializable]
public class Currency
{
	public float currencyFunds;

	public void SetFunds (float funds)
	{
		currencyFunds = funds;
	}
}
