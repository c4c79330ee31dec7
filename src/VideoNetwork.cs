/// <summary>
/// Video networks, with UnityAds at value zero and NULL after it.
/// </summary>
public enum VideoNetwork
{
    UnityAds,
    NULL
}
