/*
 * Boot logic. It enables the persistent-object spawner in Awake, then hides the app view, sets the
 * language and asks the controller to read the JSON data. Routing waits for OnJsonDataRead, which
 * picks the next scene from the saved game state: a new game goes to gameplay with the main menu,
 * a saved checkpoint loads player and guardian data and opens the checkpoint scene, and any other
 * state goes to gameplay without the menu.
 */
using UnityEngine;
using UnityEngine.UI;

public class Landing : MVCElement
{
    public Text loadingText;
    public PersistencesInstantiator persistences;
    private bool isOnCheckpoint;
    GameStates savedGameState;

    private void Awake()
    {
        // Activating it runs its Awake at once, which creates the application object if none
        // exists, before Start below uses app.
        persistences.gameObject.SetActive(true);
    }

    private void Start()
    {
        app.view.gameObject.SetActive(false);
        app.ConfigLanguage();
        loadingText.SetTextWithLocalizationKey("loading");

        // Scene routing is not done here; OnJsonDataRead is expected to be called once the JSON read
        // completes.
        FillJsonData();
    }

    public void OnJsonDataRead()
    {
        CheckDestinationScene();
    }

    private void FillJsonData()
    {
        app.controller.InGameController.JSONRead();
    }

    private void CheckDestinationScene()
    {
        app.gameObject.SetActive(true);
        isOnCheckpoint = PlayerPrefsManager.GetBoolInMemory("isOnCheckpoint");
        savedGameState = (GameStates)PlayerPrefsManager.GetIntInMemory(Basics.GameState.ToString(), Files.BasePlayerPref);
        if (savedGameState == GameStates.NewGame)
        {
            app.scenesManager.hasMainMenu = true;
            app.scenesManager.SetNextScene(Scenes.Gameplay);
            app.scenesManager.LoadNextScene();
        }
        else if (savedGameState == GameStates.Checkpoint)
        {
            // Player model, saved data and guardians are loaded before the checkpoint scene is
            // requested.
            app.model.InGameplayModel.jsonData.PopulatePlayerModel();
            app.model.InGameplayModel.LoadData();
            app.model.InGameplayModel.jsonData.PopulateGuardians();
            app.scenesManager.SetNextScene(Scenes.CheckPoint);
            app.scenesManager.LoadNextScene();
        }
        else
        {
            app.scenesManager.hasMainMenu = false;
            app.scenesManager.SetNextScene(Scenes.Gameplay);
            app.scenesManager.LoadNextScene();
        }
    }
}
