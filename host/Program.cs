// The program: starts the game and reads commands one a line from standard input.
//   dotnet run --project host -- [--save DIR] [--verbose] [--scene AdsDemo] [--tutorial]
using System;

public static class Program
{
	public static int Main (string[] args)
	{
		string saveDir = Environment.GetEnvironmentVariable ("GAME_SAVE_DIR");
		if (string.IsNullOrEmpty (saveDir))
			saveDir = "save";
		bool verbose = false, tutorial = false;
		string scene = "Loading";

		for (int i = 0; i < args.Length; i++) {
			switch (args [i]) {
			case "--save":
				if (i + 1 >= args.Length)
					return Usage ();
				saveDir = args [++i];
				break;
			case "--scene":
				if (i + 1 >= args.Length)
					return Usage ();
				scene = args [++i];
				break;
			case "--verbose":
				verbose = true;
				break;
			case "--tutorial":
				tutorial = true;
				break;
			default:
				return Usage ();
			}
		}

		Console.WriteLine ("save folder: " + System.IO.Path.GetFullPath (saveDir));
		GameConsole.Start (saveDir, verbose, scene, tutorial);
		Console.WriteLine ("ready; commands: show, click NAME [TIMES], key NAME, wait SECONDS, quit");

		string line;
		while ((line = Console.ReadLine ()) != null) {
			line = line.Trim ();
			if (line.Length == 0 || line.StartsWith ("#"))
				continue;
			// Commands piped in from a file are echoed, so the output reads as a session.
			if (Console.IsInputRedirected)
				Console.WriteLine ("> " + line);
			if (GameConsole.IsQuit (line))
				break;
			GameConsole.Execute (line);
		}
		GameConsole.Execute ("quit");
		return 0;
	}

	static int Usage ()
	{
		Console.Error.WriteLine ("usage: dotnet run --project host -- [--save DIR] [--verbose] [--scene Loading|AdsDemo] [--tutorial]");
		Console.Error.WriteLine ("  --save DIR   save folder (default: $GAME_SAVE_DIR, else ./save); a second run with it resumes the first");
		Console.Error.WriteLine ("  --verbose    print Debug.Log lines (else they go to debug.log in the save folder)");
		Console.Error.WriteLine ("  --scene NAME first scene: Loading (the game) or AdsDemo (the ads demo buttons)");
		Console.Error.WriteLine ("  --tutorial   turn the application's Tutorial flag on for this run");
		return 2;
	}
}
