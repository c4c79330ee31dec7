/*
 * Tracks the current, previous and next scene as Scenes values parsed from the active scene's
 * name, and reacts to each load. On load it shifts the current scene into lastScene and re-reads
 * the current one. A CheckPoint load deactivates the in-game controller and starts the checkpoint
 * music, while a Gameplay load branches on the previous scene. Loads go through SetNextScene and
 * then LoadNextScene, which loads by enum name after an optional delay.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ScenesManager : MVCElement
{
    [SerializeField]
    public Scenes currentScene;
    public Scenes nextScene;
    public Scenes lastScene;
    public bool hasMainMenu;

    public SceneReseter sceneReseter = new SceneReseter();
    public GameplayInitializer gameplayInitializer = new GameplayInitializer();

    void Start()
    {
        SetCurrentScene();
        // Start subscribes OnSceneLoaded; StartScene removes it before subscribing, so it runs once per
        // load.
        SceneManager.sceneLoaded += OnSceneLoaded;
    }
    private void OnDisable()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;

    }
    public void StartScene()
    {
        app.mvcStart.Invoke();
        SceneManager.sceneLoaded -= OnSceneLoaded;
        SceneManager.sceneLoaded += OnSceneLoaded;
    }

    public void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        lastScene = currentScene;
        SetCurrentScene();
        if (currentScene == Scenes.CheckPoint)
        {
            CheckPointAction();
        }
        else if (currentScene == Scenes.Gameplay)
        {
            GameplayActions();
        }
    }

    private void SetCurrentScene()
    {
       
        string currentSceneOnString = SceneManager.GetActiveScene().name;
        currentScene = GetCurrentSceneEnum(currentSceneOnString);
    }

    public void CheckPointAction()
    {
        app.controller.DeactivateIngamplayController();
        SoundManagerModel.instance.PlayBGMusic("CheckpointMusic");
    }
    public void MainMenuActions()
    {

    }
    public void GameplayActions()
    {
        if (lastScene == Scenes.CheckPoint)
            PrepareGameplaydata();
        else if (lastScene == Scenes.Gameplay && Time.timeSinceLevelLoad> 10)
        {
            // Additive mode loads MainMenu on top of the scenes already open instead of replacing
            // them.
            SceneManager.LoadScene("MainMenu", LoadSceneMode.Additive);
        }else if(lastScene==Scenes.Loading)
        {
            SceneManager.LoadScene("MainMenu", LoadSceneMode.Additive);
        }
    }
    private void PrepareGameplaydata()
    {

        app.controller.rouletteController.GetSceneReferences();
        // Invoke finds Starter by name after 0.3 s, so this string must stay in step with the
        // method's name.
        Invoke("Starter", 0.3f);
    }

    private void Starter()
    {
        app.controller.ActivateIngamplayController();
        app.mvcStart.Invoke();
    }

    public void SetNextScene(Scenes sceneToLoad)
    {
        nextScene = sceneToLoad;
    }
    public void ResetScene()
    {
        sceneReseter.ResetScene(currentScene);
    }

    public void LoadNextScene(float delay = 0)
    {
        Invoke("LoadNow", delay);
    }
    void LoadNow()
    {
        // The member name is used as the scene name, so each loadable Scenes member must match a
        // scene in the build.
        string sceneOnString = Enum.GetName(typeof(Scenes), nextScene);
        SceneManager.LoadScene(sceneOnString);

    }
    private Scenes GetCurrentSceneEnum(string SceneName)
    {
        // Enum.Parse throws when the name matches no Scenes member, so every scene this runs in
        // needs a member of the same name.
        Scenes resultScene = (Scenes)System.Enum.Parse(typeof(Scenes), SceneName);
        return resultScene;
    }
    public void UnloadScene(Scenes sceneToUnload)
    {
        string sceneOnString = Enum.GetName(typeof(Scenes), sceneToUnload);
        // Starts an asynchronous unload and does not wait for it to finish.
        SceneManager.UnloadSceneAsync(sceneOnString);
    }
}
