/// <summary>
/// Interstitial networks, with Chartboost at value zero and NULL at value one.
/// </summary>
public enum InterstitialNetwork
{
    Chartboost,
    NULL
}
