/*
 * A persistent singleton hub for the game's MVC parts. It holds the model, view, controller, scene
 * and store managers and forwards notifications to the controller. Awake publishes the instance,
 * keeps the object alive across scene loads, creates the store manager and seeds Unity's random
 * generator. Start then waits in a coroutine until the in-game controller has at least three
 * gameplay controllers. Each frame, Update and FixedUpdate call their subscriber delegates unless
 * the game state is Paused. The game-over flag silences input and in-game notifications.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;
using SmartLocalization;
using System.Collections.Generic;

public class MVCApplication : MonoBehaviour
{

	/// <summary>
	/// Set in Awake and read by every MVCElement's app property, so an element that reads app
	/// before this Awake runs gets null.
	/// </summary>
	public static MVCApplication instance;

	public delegate void MVCStart ();

	public delegate void MVCUpdate ();

	public delegate void MVCFixedUpdate ();

	public delegate void PauseGame ();

	public MVCModel model;

	public MVCView view;

	public MVCController controller;

	public ScenesManager scenesManager;

	public StoreManager storeManager;

	public InGameObjectReferences inGameObjectReferences;

	public HUDManager hudObjectReferences;

	/// <summary>
	/// Pause switches this only between Gameplay and Paused; Update, FixedUpdate and PauseRoutine
	/// all read it.
	/// </summary>
	public GameStates gameState;

	private bool isGameOver = false;

	public bool IsGameOver
	{
		get {
			return isGameOver;
		}
		set {
			isGameOver = value;
		}
	}

	public bool pause;

	public MVCStart mvcStart;

	/// <summary>
	/// Update and FixedUpdate invoke these delegates on every frame or physics step that is not
	/// paused.
	/// </summary>
	public MVCFixedUpdate mvcFixedUpdate;

	public MVCUpdate mvcUpdate;

	public PauseGame pauseGame;

	public LanguageManager languageManager;

	public bool Tutorial = false;

	void Awake ()
	{
		languageManager = LanguageManager.Instance;
		// The store manager gets a back-reference to the app, so store code can reach the rest of
		// the MVC.
		storeManager = new StoreManager ();
		storeManager.app = this;

		instance = this;
		// Keeping this object across scene loads keeps the singleton and everything it references
		// alive.
		DontDestroyOnLoad ( gameObject );

		// The seed comes from the current time, for example minute 30 in April at second 15 gives
		// 30 * 4 + 15 = 135.
		Random.InitState ( System.DateTime.Now.Minute * System.DateTime.Now.Month + System.DateTime.Now.Second );
		mvcStart += InitGameplay;
	}

	void Start ()
	{
		// Starting a coroutine lets controllers that register during their own Awake or Start
		// finish doing so first.
		WaitForControllers ();
	}

	public void WaitForControllers ()
	{
		StartCoroutine ( WaitForControllersToRegister () );
	}

	private void GameplayStart ()
	{
	}

	/// <summary>
	/// Maps the system language to a supported culture by its English name; any language other than
	/// Spanish or Portuguese falls to US English.
	/// </summary>
	public void ConfigLanguage ()
	{
		//Config Language
		languageManager = LanguageManager.Instance;
		var smartCultureInfos = languageManager.GetSupportedLanguages ();

		//Get the System Language initially
		var systemLanguage = languageManager.GetSystemLanguageEnglishName ();

		if ( systemLanguage == "Spanish" )
		{
			var initialLanguage = smartCultureInfos.Find ( x => x.englishName == "Spanish (Spain)" );
			languageManager.ChangeLanguage ( initialLanguage );
		}
		else if ( systemLanguage == "Portuguese" )
		{
			var initialLanguage = smartCultureInfos.Find ( x => x.englishName == "Portuguese (Brazil)" );
			languageManager.ChangeLanguage ( initialLanguage );
		}
		else
		{
			var initialLanguage = smartCultureInfos.Find ( x => x.englishName == "English (United States)" );
			languageManager.ChangeLanguage ( initialLanguage );
		}
	}

	/// <summary>
	/// Walks the gameplay controllers in order and stops at the first one whose ToString equals the
	/// name.
	/// </summary>
	void ExecuteMVCStart ( string name )
	{
		bool shouldStop = false;

		for ( int i = 0; !shouldStop && i < controller.InGameController.inGameplayControllers.Count; i++ )
		{
			var controllerObject = controller.InGameController.inGameplayControllers [ i ];

			if ( controllerObject.ToString () == name )
				break;
		}
	}

	void InitGameplay ()
	{
	}

	public void ResetGameOverValues ()
	{
	}

	public void GameOver ()
	{
	}

	public void WinGame ()
	{
	}

	public GameStates GetCurrentGameScene ()
	{
		return gameState;
	}

	/// <summary>
	/// Unlike the two notify methods below, this one forwards even after game over.
	/// </summary>
	public void Notify ( string action, Object target = null, params object[] data )
	{
		controller.OnNotification ( action, target, data );
	}

	public void InputControllerNotify ( string validKey )
	{
		if ( IsGameOver )
			return;
		
		controller.InputController.OnInputNotification ( validKey );
	}

	public void InGamePlayNotify ( string action, Object target = null, params object[] data )
	{
		if ( IsGameOver )
			return;
		
		controller.InGameController.OnInGamePlayNotification ( action, target, data );
	}

	void Update ()
	{
		// The null check skips an empty delegate, and the Paused state suspends all per-frame
		// subscribers at once.
		if ( mvcUpdate != null && gameState != GameStates.Paused )
			mvcUpdate ();
	}

	void FixedUpdate ()
	{
		if ( mvcFixedUpdate != null && gameState != GameStates.Paused )
			mvcFixedUpdate ();
	}

	/// <summary>
	/// From any state other than Gameplay or Paused this does nothing.
	/// </summary>
	public void Pause ()
	{
		if ( gameState == GameStates.Gameplay )
		{
			gameState = GameStates.Paused;
		}
		else if ( gameState == GameStates.Paused )
		{
			gameState = GameStates.Gameplay;
		}
	}

	/// <summary>
	/// Returns a coroutine that a caller can yield on to wait out a pause. It polls every fixed
	/// step while Paused, then waits one end of frame.
	/// </summary>
	public Coroutine ForPausedLength ()
	{
		return StartCoroutine ( PauseRoutine () );
	}

	public IEnumerator PauseRoutine ()
	{
		while ( gameState == GameStates.Paused )
		{
			yield return new WaitForFixedUpdate ();
		}

		yield return new WaitForEndOfFrame ();
	}

	/// <summary>
	/// Finds the first active object of each type in the loaded scenes, so call it after the scene
	/// holding them has loaded; a missing object leaves the field null.
	/// </summary>
	public void GetIngameReferences ()
	{
		inGameObjectReferences = FindObjectOfType <InGameObjectReferences> ();
		hudObjectReferences = FindObjectOfType <HUDManager> ();
	}

	private IEnumerator WaitForControllersToRegister ()
	{
		// Checked once per frame end until the controller and its in-game controller exist and at
		// least three gameplay controllers are registered.
		while ( controller == null || controller.InGameController == null || controller.InGameController.inGameplayControllers.Count < 3 )
		{
			yield return new WaitForEndOfFrame ();
		}
		int controllers = controller.InGameController.inGameplayControllers.Count;
	}
}
