using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityCoroutine = System.Collections.IEnumerator;

public class SaveAndLoadPreferences: MVCElement
{

    public static SaveAndLoadPreferences instance;

    /// <summary>
    /// The last instance to wake replaces the static one and persists across scene loads.
    /// </summary>
    void Awake()
    {
        instance = this;
        DontDestroyOnLoad( gameObject );

        CreateAllPlayerPreferences();
    }
    void CreateAllPlayerPreferences()
    {
    }
    public void SetPlayerPrefValue(string desiredString )
    {
        PlayerPrefs.SetString(PreferencesConstants.playerPrefName, desiredString);
    }

    /// <summary>
    /// This loads the value through Easy Save, while the setter writes to Unity
    /// PlayerPrefs.
    /// </summary>
    public string GetPlayerPrefValue()
    {
        return ES2.Load<String>(PreferencesConstants.playerPrefName);
    }

}
