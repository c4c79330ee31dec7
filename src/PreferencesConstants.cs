/// <summary>
/// Holds the PlayerPrefs key under which the preference string is stored.
/// </summary>
public class PreferencesConstants
{
    public const string playerPrefName = "PlayerPref_Constant";
}
