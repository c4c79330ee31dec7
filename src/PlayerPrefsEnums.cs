using UnityEngine;

/// <summary>
/// Internal, so visible only within this assembly.
/// </summary>
internal enum PlayerPrefsEnums
{
    playerHP,
    playerXP,
    playerLevel
}
