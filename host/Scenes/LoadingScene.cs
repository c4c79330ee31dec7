// The Loading scene: the loading text, Landing, and the (inactive) PersistencesInstantiator that
// Landing switches on to create the application from its prefab (it holds two more prefabs that it
// never instantiates).
using UnityEngine;

static class LoadingScene
{
	public static void Setup ()
	{
		Canvas canvas = Kit.Canvas ("LoadingCanvas");
		Landing landing = Kit.Add<Landing> ("Landing");
		landing.loadingText = Kit.Label ("LoadingText", canvas.transform);

		PersistencesInstantiator persistences = Kit.Add<PersistencesInstantiator> ("Persistences", null, false);
		persistences.application = GameSetup.AppPrefab;
		persistences.saveAndLoad = GameSetup.SaveAndLoadPrefab;
		persistences.soundManager = GameSetup.SoundManagerPrefab;
		landing.persistences = persistences;
	}
}
