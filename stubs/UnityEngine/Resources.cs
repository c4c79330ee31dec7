// Stand-in for the Unity engine's Resources, TextAsset and WWW: assets registered by host/, text
// and sprites from the output's Resources folder, local files read at once; not the engine.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public class TextAsset : Object
	{
		readonly string m_Text;
		public TextAsset () : this ("") { }
		public TextAsset (string text) { m_Text = text ?? ""; }
		public string text { get { return m_Text; } }
		/// <summary>
		/// Re-encodes the decoded text, so a binary file does not come back byte for byte; Unity's
		/// TextAsset.bytes gives the file's raw bytes.
		/// </summary>
		public byte[] bytes { get { return System.Text.Encoding.UTF8.GetBytes (m_Text); } }
		public override string ToString () { return m_Text; }
	}

	public static class Resources
	{
		static readonly string[] TextExtensions = { ".txt", ".json", ".xml", ".csv", ".bytes", ".html", ".htm", ".yaml" };
		static readonly string[] ImageExtensions = { ".png", ".jpg", ".jpeg" };

		static string Root { get { return Path.Combine (AppContext.BaseDirectory, "Resources"); } }
		static string Clean (string path) { return (path ?? "").Replace ('\\', '/').Trim ('/'); }

		public static T Load<T> (string path) where T : Object { return (T)Load (path, typeof (T)); }
		public static Object Load (string path) { return Load (path, typeof (Object)); }
		public static Object Load (string path, Type type)
		{
			path = Clean (path);
			Object o = Match (EngineHost.FindResource (path), type);
			if ((object)o != null) return o;
			return FromFile (Path.Combine (Root, path), path, type);
		}

		public static T[] LoadAll<T> (string path) where T : Object
		{
			List<T> l = new List<T> ();
			foreach (Object o in LoadAll (path, typeof (T))) l.Add ((T)o);
			return l.ToArray ();
		}
		public static Object[] LoadAll (string path) { return LoadAll (path, typeof (Object)); }
		public static Object[] LoadAll (string path, Type type)
		{
			path = Clean (path);
			List<Object> l = new List<Object> ();
			HashSet<string> seen = new HashSet<string> ();
			foreach (KeyValuePair<string, Object> kv in EngineHost.ResourcesUnder (path)) {
				Object o = Match (kv.Value, type);
				if ((object)o != null) { l.Add (o); seen.Add (kv.Key); }
			}
			string dir = Path.Combine (Root, path);
			if (Directory.Exists (dir)) {
				List<string> files = new List<string> (Directory.GetFiles (dir, "*", SearchOption.AllDirectories));
				files.Sort (StringComparer.Ordinal);
				foreach (string f in files) {
					string rel = Path.GetRelativePath (Root, f).Replace ('\\', '/');
					rel = rel.Substring (0, rel.Length - Path.GetExtension (rel).Length);
					if (seen.Contains (rel)) continue;
					Object o = FromFile (Path.Combine (Root, rel), rel, type);
					if ((object)o != null) { l.Add (o); seen.Add (rel); }
				}
			}
			return l.ToArray ();
		}

		static Object Match (Object o, Type type)
		{
			if ((object)o == null) return null;
			if (type.IsInstanceOfType (o)) return o;
			GameObject go = o as GameObject;
			if ((object)go != null && typeof (Component).IsAssignableFrom (type)) return go.GetComponent (type);
			return null;
		}

		static Object FromFile (string pathNoExt, string resourcePath, Type type)
		{
			string name = Path.GetFileName (resourcePath);
			if (type.IsAssignableFrom (typeof (TextAsset)))
				foreach (string ext in TextExtensions)
					if (File.Exists (pathNoExt + ext)) return new TextAsset (File.ReadAllText (pathNoExt + ext)) { name = name };
			if (type.IsAssignableFrom (typeof (Sprite)))
				foreach (string ext in ImageExtensions)
					if (File.Exists (pathNoExt + ext)) return new Sprite { name = name };
			return null;
		}
	}

	// Reads a local file at once (a "file://" prefix is dropped); error is set when it is missing.
	public class WWW : IDisposable
	{
		readonly string m_Url, m_Text, m_Error;
		readonly byte[] m_Bytes;
		public WWW (string url)
		{
			m_Url = url;
			string path = url.StartsWith ("file://", StringComparison.OrdinalIgnoreCase) ? url.Substring (7) : url;
			// Any other scheme, such as http, fails here with this error, where Unity's WWW
			// fetches it over the network.
			if (path.Contains ("://")) { m_Error = "Cannot connect to destination host"; m_Text = ""; m_Bytes = new byte[0]; return; }
			try {
				m_Bytes = File.ReadAllBytes (path);
				m_Text = System.Text.Encoding.UTF8.GetString (m_Bytes);
				if (m_Text.Length > 0 && m_Text [0] == '\uFEFF') m_Text = m_Text.Substring (1);
			} catch (Exception ex) {
				m_Error = "Couldn't open file " + path + ": " + ex.Message;
				m_Text = "";
				m_Bytes = new byte[0];
			}
		}
		public string url { get { return m_Url; } }
		public string text { get { return m_Text; } }
		public byte[] bytes { get { return m_Bytes; } }
		public string error { get { return m_Error; } }
		public bool isDone { get { return true; } }
		public float progress { get { return 1f; } }
		public void Dispose () { }
	}
}
