// The console that plays the game: starts it the way the program does, then turns typed commands
// (show, click, key, wait, quit) into taps, keys and frames, and prints what a player sees or hears.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class GameConsole
{
	public const float FrameTime = 1f / 30f;
	public const float AfterInput = 0.5f;
	public const float StartTime = 2f;

	static TextWriter output = Console.Out;
	static StringBuilder captured;
	static bool verbose;
	static StreamWriter debugFile;
	static string lastDebug;
	static int repeats;
	static bool hooked;

	/// <summary>
	/// Starts the game as the program does: scenes, the application prefab and the Resources
	/// registered, the save folder set, then the first scene ("Loading", or "AdsDemo") loaded and
	/// run for two seconds of game time (or startSeconds). Lines go to writer (default: the
	/// console); returns what was printed meanwhile.
	/// </summary>
	public static string Start (string saveDir, bool verboseLog = false, string scene = "Loading", bool tutorial = false, TextWriter writer = null, float startSeconds = StartTime)
	{
		output = writer ?? Console.Out;
		verbose = verboseLog;
		Quit ();
		Directory.CreateDirectory (saveDir);
		Application.persistentDataPath = Path.GetFullPath (saveDir);
		CloseDebugFile ();
		if (!verbose)
			debugFile = new StreamWriter (Path.Combine (Application.persistentDataPath, "debug.log"), false) { AutoFlush = true };
		if (!hooked) {
			hooked = true;
			EngineHost.Log += line => Print ("* " + line);
			EngineHost.DebugLog += WriteDebug;
		}

		// Reset drops the engine's scene handlers, so this one is added on each start.
		SceneManager.sceneLoaded += (loaded, mode) => Print ("* scene " + loaded.name + (mode == LoadSceneMode.Additive ? " (over " + SceneManager.GetActiveScene ().name + ")" : ""));
		GameSetup.Register (tutorial);

		return Capture (() => {
			SceneManager.LoadScene (scene);
			EngineHost.Run (startSeconds, FrameTime);
		});
	}

	/// <summary>
	/// Runs one command line and returns all it printed: the engine's log lines as they happened,
	/// then the command's own answer.
	/// </summary>
	public static string Execute (string command)
	{
		return Capture (() => Run (command.Trim ()));
	}

	/// <summary>
	/// Ends a game started before in this process as quitting the app would: every object gets
	/// OnDisable and OnDestroy (so static events lose their handlers), then the engine is reset and
	/// the save store will read its files again, as in a new process.
	/// </summary>
	static void Quit ()
	{
		foreach (GameObject go in EngineHost.SceneObjects)
			if (go != null && go.transform.parent == null)
				UnityEngine.Object.DestroyImmediate (go);
		EngineHost.Reset ();
		System.Reflection.FieldInfo folder = typeof (PlayerPrefsManager).GetField ("folder", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static);
		if (folder != null)
			folder.SetValue (null, null);
	}

	public static bool IsQuit (string command)
	{
		return command.Trim () == "quit" || command.Trim () == "exit";
	}

	static void Run (string command)
	{
		string verb = command, arg = "";
		int space = command.IndexOf (' ');
		if (space > 0) {
			verb = command.Substring (0, space);
			arg = command.Substring (space + 1).Trim ();
		}
		switch (verb) {
		case "":
			break;
		case "show":
			Print (Show ());
			break;
		case "click":
			Click (arg);
			break;
		case "key":
			KeyCode key;
			if (Enum.TryParse (arg, true, out key)) {
				EngineHost.PressKey (key);
				EngineHost.Run (AfterInput, FrameTime);
				Print ("pressed " + key);
			} else {
				Print ("no key named \"" + arg + "\"");
			}
			break;
		case "wait":
			float seconds;
			if (float.TryParse (arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out seconds) && seconds >= 0) {
				EngineHost.Run (seconds, FrameTime);
				Print ("waited " + arg + " s");
			} else {
				Print ("wait needs a number of seconds");
			}
			break;
		case "quit":
		case "exit":
			CloseDebugFile ();
			break;
		default:
			Print ("commands: show, click NAME [TIMES], key NAME, wait SECONDS, quit");
			break;
		}
	}

	// "click NAME" presses once; "click NAME TIMES" taps it again and again, a tenth of a second
	// apart (as fast as a thumb), while it can be pressed. Then half a second of frames runs.
	static void Click (string arg)
	{
		string name = arg;
		int times = 1, space = arg.LastIndexOf (' ');
		if (space > 0 && int.TryParse (arg.Substring (space + 1), out times) && times > 0)
			name = arg.Substring (0, space);
		else
			times = 1;
		int pressed = 0;
		while (pressed < times && EngineHost.Click (name)) {
			pressed++;
			if (pressed < times)
				EngineHost.Run (0.1f, FrameTime);
		}
		if (pressed == 0) {
			Print ("no button or toggle named \"" + name + "\" can be pressed now");
			return;
		}
		EngineHost.Run (AfterInput, FrameTime);
		Print ("clicked " + name + (pressed > 1 ? " " + pressed + " times" : ""));
	}

	/// <summary>
	/// The scene(s), the texts on screen, the sliders, the images showing a picture, and the
	/// buttons and toggles that can be pressed.
	/// </summary>
	public static string Show ()
	{
		List<string> scenes = new List<string> ();
		List<string> texts = new List<string> (), sliders = new List<string> (), images = new List<string> ();
		List<string> buttons = new List<string> (), toggles = new List<string> ();
		int markers = 0;
		foreach (GameObject go in EngineHost.SceneObjects) {
			string sceneName = go.scene.name;
			if (sceneName != null && sceneName != "DontDestroyOnLoad" && !scenes.Contains (sceneName))
				scenes.Add (sceneName);
			if (!go.activeInHierarchy)
				continue;
			foreach (Text text in go.GetComponents<Text> ())
				if (text.enabled && !string.IsNullOrEmpty (text.text))
					texts.Add (go.name + ": " + text.text.Replace ("\n", " / "));
			foreach (Slider slider in go.GetComponents<Slider> ())
				sliders.Add (go.name + ": " + Number (slider.value) + "/" + Number (slider.maxValue));
			foreach (Image image in go.GetComponents<Image> ())
				if (image.enabled && image.sprite != null)
					images.Add (go.name + ": " + image.sprite.name);
			foreach (Button button in go.GetComponents<Button> ())
				if (button.enabled && button.interactable)
					buttons.Add (go.name);
			foreach (Toggle toggle in go.GetComponents<Toggle> ())
				if (toggle.enabled && toggle.interactable)
					toggles.Add (go.name + (toggle.isOn ? " (on)" : " (off)"));
			if (go.name.StartsWith (GameSetup.BattleMarkerName))
				markers++;
		}
		StringBuilder sb = new StringBuilder ();
		string active = SceneManager.GetActiveScene ().name;
		scenes.Remove (active);
		sb.Append ("scene: " + active);
		if (scenes.Count > 0)
			sb.Append (" (also loaded: " + string.Join (", ", scenes) + ")");
		sb.AppendLine ();
		Section (sb, "texts", texts);
		Section (sb, "sliders", sliders);
		if (markers > 0)
			sb.AppendLine ("battle markers: " + markers);
		Section (sb, "images", images);
		sb.AppendLine ("buttons: " + (buttons.Count > 0 ? string.Join (", ", buttons) : "(none)"));
		if (toggles.Count > 0)
			sb.AppendLine ("toggles: " + string.Join (", ", toggles));
		return sb.ToString ().TrimEnd ();
	}

	static void Section (StringBuilder sb, string title, List<string> lines)
	{
		if (lines.Count == 0)
			return;
		sb.AppendLine (title + ":");
		foreach (string line in lines)
			sb.AppendLine ("  " + line);
	}

	static string Number (float value)
	{
		return value.ToString ("0.##", System.Globalization.CultureInfo.InvariantCulture);
	}

	static string Capture (Action action)
	{
		StringBuilder previous = captured;
		captured = new StringBuilder ();
		try {
			action ();
		} catch (Exception ex) {
			Print ("error: " + ex.GetType ().Name + ": " + ex.Message);
			WriteDebug (ex.ToString ());
		} finally {
			FlushRepeats ();
		}
		string result = captured.ToString ();
		captured = previous;
		return result;
	}

	static void Print (string line)
	{
		output.WriteLine (line);
		output.Flush ();
		if (captured != null)
			captured.AppendLine (line);
	}

	// Debug.Log lines: printed with --verbose, else appended to debug.log in the save folder. A
	// line repeated frame after frame is written once with its count.
	static void WriteDebug (string line)
	{
		if (line == lastDebug) {
			repeats++;
			return;
		}
		FlushRepeats ();
		lastDebug = line;
		DebugLine ("debug: " + line);
	}

	static void FlushRepeats ()
	{
		if (repeats > 0) {
			DebugLine ("debug: (the line above " + repeats + " more time" + (repeats == 1 ? "" : "s") + ")");
			lastDebug = null;
		}
		repeats = 0;
	}

	static void DebugLine (string line)
	{
		if (verbose)
			Print (line);
		else if (debugFile != null)
			debugFile.WriteLine (line);
	}

	static void CloseDebugFile ()
	{
		FlushRepeats ();
		lastDebug = null;
		if (debugFile != null)
			debugFile.Dispose ();
		debugFile = null;
	}
}
