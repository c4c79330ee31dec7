// Replacement for the Easy Save 2 library (ES2): one JSON file per name under Application.persistentDataPath.
using System.IO;
using System.Text.Json;
using UnityEngine;

public static class ES2
{
    public static bool Exists(string identifier)
    {
        return File.Exists(PathOf(identifier));
    }

    public static void Delete(string identifier)
    {
        File.Delete(PathOf(identifier));
    }

    public static T Load<T>(string identifier)
    {
        return JsonSerializer.Deserialize<T>(File.ReadAllText(PathOf(identifier)));
    }

    static string PathOf(string identifier)
    {
        return Path.Combine(Application.persistentDataPath, identifier);
    }
}
