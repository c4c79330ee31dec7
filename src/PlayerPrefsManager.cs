/*
 * Every read, write and save goes through Store, so the folder check and the first load of a file
 * always happen before any access. Values read from JSON come back as double, bool or string,
 * while values stored in memory keep the type they were given (int, float, bool, string). The Get
 * calls convert either kind with Convert and the invariant culture, so a value read back may be a
 * different type from the one stored.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using UnityEngine;

/// <summary>
/// The game's saves: a key/value store per Files value, kept in memory and read from
/// persistentDataPath/&lt;file&gt;.json when first used (again when persistentDataPath changes).
/// The *InMemory calls change memory only; SaveAllInFile/SaveAllInFiles write the files, and
/// StoreInt, StoreString and DeleteTag write through. Calls without a file use Files.inMemoryFile.
/// A missing key reads as 0, false or "".
/// </summary>
public static class PlayerPrefsManager
{
	const Files defaultFile = Files.inMemoryFile;

	static Dictionary<Files, Dictionary<string, object>> stores = new Dictionary<Files, Dictionary<string, object>> ();
	static string folder;

	static void CheckFolder ()
	{
		// A new folder drops every cached store, including in-memory changes that were never
		// saved.
		if (folder != Application.persistentDataPath) {
			folder = Application.persistentDataPath;
			stores.Clear ();
		}
	}

	static Dictionary<string, object> Store (Files file)
	{
		CheckFolder ();
		Dictionary<string, object> store;
		if (!stores.TryGetValue (file, out store)) {
			store = new Dictionary<string, object> ();
			string path = Path.Combine (folder, file + ".json");
			if (File.Exists (path)) {
				// JSON numbers load as double; for example, a saved 5 becomes 5.0 and
				// GetIntInMemory converts it back with Convert.ToInt32, which rounds halves to
				// even (2.5 gives 2).
				foreach (var pair in JsonSerializer.Deserialize<Dictionary<string, JsonElement>> (File.ReadAllText (path))) {
					if (pair.Value.ValueKind == JsonValueKind.Number)
						store [pair.Key] = pair.Value.GetDouble ();
					else if (pair.Value.ValueKind == JsonValueKind.True || pair.Value.ValueKind == JsonValueKind.False)
						store [pair.Key] = pair.Value.GetBoolean ();
					else
						store [pair.Key] = pair.Value.GetString ();
				}
			}
			stores [file] = store;
		}
		return store;
	}

	static object Get (string key, Files file)
	{
		object value;
		Store (file).TryGetValue (key, out value);
		return value;
	}

	public static bool Exists (string key, Files file)
	{
		return Store (file).ContainsKey (key);
	}

	public static int GetIntInMemory (string key, Files file = defaultFile)
	{
		// A stored string that is not numeric makes Convert.ToInt32 throw FormatException.
		return Convert.ToInt32 (Get (key, file), CultureInfo.InvariantCulture);
	}

	public static float GetFloatInMemory (string key, Files file)
	{
		return Convert.ToSingle (Get (key, file), CultureInfo.InvariantCulture);
	}

	public static bool GetBoolInMemory (string key, Files file = defaultFile)
	{
		return Convert.ToBoolean (Get (key, file), CultureInfo.InvariantCulture);
	}

	public static string GetStringInMemory (string key, Files file = defaultFile)
	{
		return Convert.ToString (Get (key, file), CultureInfo.InvariantCulture);
	}

	public static void StoreIntInMemory (string key, int value, Files file = defaultFile)
	{
		Store (file) [key] = value;
	}

	public static void StoreFloatInMemory (string key, float value, Files file)
	{
		Store (file) [key] = value;
	}

	public static void StoreBoolInMemory (string key, bool value, Files file)
	{
		Store (file) [key] = value;
	}

	public static void StoreStringInMemory (string key, string value, Files file)
	{
		Store (file) [key] = value;
	}

	public static void StoreInt (string key, int value)
	{
		StoreIntInMemory (key, value);
		// This rewrites the whole default file, not just this key.
		SaveAllInFile (defaultFile);
	}

	public static void StoreString (string key, string value)
	{
		StoreStringInMemory (key, value, defaultFile);
		SaveAllInFile (defaultFile);
	}

	public static void DeleteTag (string key, Files file)
	{
		Store (file).Remove (key);
		SaveAllInFile (file);
	}

	public static void SaveAllInFile (Files file)
	{
		var store = Store (file);
		// Store on the previous line has already run CheckFolder, so folder is set before the
		// directory is created.
		Directory.CreateDirectory (folder);
		File.WriteAllText (Path.Combine (folder, file + ".json"), JsonSerializer.Serialize (store));
	}

	public static void SaveAllInFiles ()
	{
		CheckFolder ();
		// The keys are copied first because Store, called from SaveAllInFile, can clear the
		// dictionary. Only files touched since the folder was last set get written.
		foreach (Files file in new List<Files> (stores.Keys))
			SaveAllInFile (file);
	}
}
