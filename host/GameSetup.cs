// Registers what the engine would find in the build: every scene's setup under its name, the
// application prefab, and the Resources. The stage areas and the guardian count come from the
// shipped gameData.json, as the art in a Unity project is made to match it.
using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;

static class GameSetup
{
	public const string BattleMarkerName = "BattleMarker";

	public static GameObject AppPrefab { get; private set; }
	public static GameObject SaveAndLoadPrefab { get; private set; }
	public static GameObject SoundManagerPrefab { get; private set; }

	// The summon panel shows one entry per guardian of a colour.
	public static int GuardiansPerColor { get; private set; }

	public static void Register (bool tutorial)
	{
		List<string> areas = new List<string> ();
		List<int> firstBattles = new List<int> ();
		GuardiansPerColor = 3;
		ReadGameData (areas, firstBattles);

		GameResources.Register (areas);
		AppPrefab = ApplicationPrefab.Build (tutorial, areas, TutorialSpots (firstBattles));
		SaveAndLoadPrefab = ApplicationPrefab.SaveAndLoad ();
		SoundManagerPrefab = ApplicationPrefab.SoundManagerPrefab ();

		EngineHost.RegisterScene ("Loading", LoadingScene.Setup);
		EngineHost.RegisterScene ("Gameplay", GameplayScene.Setup);
		EngineHost.RegisterScene ("MainMenu", MainMenuScene.Setup);
		EngineHost.RegisterScene ("CheckPoint", CheckPointScene.Setup);
		EngineHost.RegisterScene ("AdsDemo", AdsDemoScene.Setup);
	}

	/// <summary>
	/// The first stage's tutorial banners by the spot where the player stops: on arrival, after
	/// the first spin, the stop before the first battle and the one after it, after the fifth spin. A
	/// value of the application prefab; the Tutorial flag decides whether they show.
	/// </summary>
	static List<TutorialData> TutorialSpots (List<int> firstBattles)
	{
		List<TutorialData> spots = new List<TutorialData> ();
		int battle = firstBattles.Count > 0 ? firstBattles [0] : 3;
		AddSpot (spots, 0, Tutorial.EnterGame);
		AddSpot (spots, 1, Tutorial.AfterFirstSpin);
		AddSpot (spots, battle - 1, Tutorial.Battle);
		AddSpot (spots, battle + 1, Tutorial.AfterBattle);
		AddSpot (spots, 5, Tutorial.FifthSpin);
		return spots;
	}

	// At the spot, or the next free one after it.
	static void AddSpot (List<TutorialData> spots, int index, Tutorial tutorial)
	{
		foreach (TutorialData spot in spots)
			if (spot.tutorialIndex == index) {
				AddSpot (spots, index + 1, tutorial);
				return;
			}
		spots.Add (new TutorialData { tutorialIndex = index, tutorial = tutorial });
	}

	static void ReadGameData (List<string> areas, List<int> firstBattles)
	{
		string path = Path.Combine (Application.streamingAssetsPath, "gameData.json");
		if (File.Exists (path)) {
			using (JsonDocument data = JsonDocument.Parse (File.ReadAllText (path))) {
				JsonElement root = data.RootElement, list;
				if (root.TryGetProperty ("stage_number", out list))
					foreach (JsonElement stage in list.EnumerateArray ()) {
						string area = stage.ToString ().Substring (0, 1);
						if (!areas.Contains (area))
							areas.Add (area);
					}
				if (root.TryGetProperty ("stage_battles", out list) && list.GetArrayLength () > 0)
					foreach (string spot in list [0].ToString ().Split (','))
						firstBattles.Add (int.Parse (spot.Trim ()));
				int fewest = int.MaxValue;
				foreach (string key in new[] { "guardian_1_name", "guardian_2_name", "guardian_3_name" })
					if (root.TryGetProperty (key, out list))
						fewest = System.Math.Min (fewest, list.GetArrayLength ());
				if (fewest != int.MaxValue)
					GuardiansPerColor = fewest;
			}
		}
		if (areas.Count == 0)
			areas.Add ("1");
	}
}
