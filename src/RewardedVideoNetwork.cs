/// <summary>
/// Rewarded video networks, with NULL as the last value.
/// </summary>
public enum RewardedVideoNetwork
{
    UnityAds,
    Chartboost,
    NULL
}
