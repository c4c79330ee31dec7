// Starts the game as host/ does (GameConsole) with a fresh save folder, and plays it with the
// program's own commands. The engine stand-in is static, so tests run one at a time.
using System;
using System.IO;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
	protected readonly string SaveDir = Path.Combine (Path.GetTempPath (), "game-test-" + Guid.NewGuid ().ToString ("N"));
	protected string Log = "";

	/// <summary>Starts the game (verbose, so Debug.Log and caught exceptions are in the output).</summary>
	protected string Start (string scene = "Loading", bool tutorial = false, int? seed = null)
	{
		string output = GameConsole.Start (SaveDir, true, scene, tutorial, TextWriter.Null);
		if (seed.HasValue)
			UnityEngine.Random.InitState (seed.Value);
		Log += output;
		return output;
	}

	/// <summary>Runs console commands in order; returns what they printed.</summary>
	protected string Do (params string[] commands)
	{
		string output = "";
		foreach (string command in commands)
			output += GameConsole.Execute (command);
		Log += output;
		return output;
	}

	/// <summary>The value shown on screen for an object's text, e.g. Text("SpinsLeftText").</summary>
	protected static string Text (string objectName)
	{
		foreach (string line in GameConsole.Show ().Split ('\n'))
			if (line.StartsWith ("  " + objectName + ": "))
				return line.Substring (objectName.Length + 4).Trim ();
		return null;
	}

	protected void NoExceptions ()
	{
		Assert.DoesNotContain ("debug: Exception", Log);
		Assert.DoesNotContain ("error: ", Log);
	}

	public void Dispose ()
	{
		GameConsole.Execute ("quit");
		try { Directory.Delete (SaveDir, true); } catch (IOException) { }
	}
}
