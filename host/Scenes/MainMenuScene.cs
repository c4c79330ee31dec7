// The MainMenu scene, loaded over Gameplay on a new start: the intro and its start button.
using UnityEngine;

static class MainMenuScene
{
	public static void Setup ()
	{
		Canvas canvas = Kit.Canvas ("IntroCanvas");
		MainMenuManager menu = Kit.Add<MainMenuManager> ("MainMenuManager");
		menu.gameObject.AddComponent<MainMenuInitializer> ();
		// The intro plays when the manager starts, which switches it on.
		menu.introAnimator = Kit.Animator ("Intro", canvas.transform, false);
		Kit.Button ("StartButton", canvas.transform, menu.StartGame);
		Kit.LocalizedLabel ("StartButtonLabel", canvas.transform.Find ("StartButton"), "tapText");
	}
}
