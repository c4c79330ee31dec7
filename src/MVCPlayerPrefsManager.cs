/*
 * Persistent holder of a single string preference, reachable through a static instance.
 */
using UnityEngine;

public class MVCPlayerPrefsManager : MVCElement
{

    public static MVCPlayerPrefsManager instance;

    void Awake()
    {
        // Whichever instance runs Awake last becomes the static instance, and DontDestroyOnLoad
        // keeps it alive across scene loads.
        instance = this;
        DontDestroyOnLoad(this.gameObject);
        CreateAllPlayerPreferences();
    }

    private void CreateAllPlayerPreferences()
    {
    
    }

    /// <summary>
    /// Get and Set share one fixed key, so each write replaces the previous value.
    /// </summary>
    public void SetPlayerPrefValue(string desiredString)
    {
        PlayerPrefs.SetString("PlayerPref_Constant", desiredString);
    }

    public string GetPlayerPrefValue()
    {
       return PlayerPrefs.GetString("PlayerPref_Constant");
    }


}
