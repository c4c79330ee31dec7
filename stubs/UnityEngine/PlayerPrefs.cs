// Stand-in for the Unity engine's PlayerPrefs: kept in memory and written through to
// <persistentDataPath>/PlayerPrefs.json so the values survive a restart; not the engine.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		class Store
		{
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string> ();
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int> ();
			public Dictionary<string, float> floats { get; set; } = new Dictionary<string, float> ();
		}

		static Store s_store;
		static string s_file;

		static string FilePath { get { return Path.Combine (Application.persistentDataPath, "PlayerPrefs.json"); } }

		// Loaded on first use, and again when persistentDataPath points somewhere else.
		static Store Data {
			get {
				string file = FilePath;
				if (s_store == null || s_file != file) {
					s_file = file;
					s_store = File.Exists (file) ? JsonSerializer.Deserialize<Store> (File.ReadAllText (file)) ?? new Store () : new Store ();
				}
				return s_store;
			}
		}

		public static void Save () { File.WriteAllText (FilePath, JsonSerializer.Serialize (Data)); }
		internal static void Forget () { s_store = null; s_file = null; }

		/// <summary>
		/// Each setter, like DeleteKey and DeleteAll, writes the JSON file at once; Unity keeps
		/// such changes in memory and writes them on Save or when the application quits.
		/// </summary>
		public static void SetString (string key, string value) { Remove (key); Data.strings [key] = value; Save (); }
		public static void SetInt (string key, int value) { Remove (key); Data.ints [key] = value; Save (); }
		public static void SetFloat (string key, float value) { Remove (key); Data.floats [key] = value; Save (); }
		public static string GetString (string key) { return GetString (key, ""); }
		public static string GetString (string key, string defaultValue) { string v; return Data.strings.TryGetValue (key, out v) ? v : defaultValue; }
		public static int GetInt (string key) { return GetInt (key, 0); }
		public static int GetInt (string key, int defaultValue) { int v; return Data.ints.TryGetValue (key, out v) ? v : defaultValue; }
		public static float GetFloat (string key) { return GetFloat (key, 0f); }
		public static float GetFloat (string key, float defaultValue) { float v; return Data.floats.TryGetValue (key, out v) ? v : defaultValue; }
		public static bool HasKey (string key) { Store d = Data; return d.strings.ContainsKey (key) || d.ints.ContainsKey (key) || d.floats.ContainsKey (key); }
		public static void DeleteKey (string key) { Remove (key); Save (); }
		public static void DeleteAll () { s_store = new Store (); s_file = FilePath; Save (); }

		static void Remove (string key)
		{
			Store d = Data;
			d.strings.Remove (key);
			d.ints.Remove (key);
			d.floats.Remove (key);
		}
	}
}
