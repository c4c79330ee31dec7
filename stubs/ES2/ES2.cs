// Replacement for the Easy Save 2 library (ES2): the game never saves through it and reads with it
// what it stored in PlayerPrefs, so it reads PlayerPrefs.
using UnityEngine;

public static class ES2
{
    public static bool Exists(string identifier)
    {
        return PlayerPrefs.HasKey(identifier);
    }

    public static void Delete(string identifier)
    {
        PlayerPrefs.DeleteKey(identifier);
    }

    public static T Load<T>(string identifier)
    {
        return (T)(object)PlayerPrefs.GetString(identifier);
    }
}
