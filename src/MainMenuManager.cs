/*
 * Plays the intro music and shows the intro animator on start. StartGame stops all sounds, fires
 * the app's start event, activates the gameplay controller and unloads the main menu scene.
 */
using SmartLocalization;
using UnityEngine;

public class MainMenuManager : MVCElement
{
    public Animator introAnimator;

    // Use this for initialization
    void Start()
    {
        SoundManagerModel.instance.PlayBGMusic("CinematicMusic");
        introAnimator.gameObject.SetActive(true);
    }

    public void StartGame()
    {
        SoundManagerModel.instance.StopAllSounds();
        app.mvcStart.Invoke();
        app.controller.ActivateIngamplayController();
        app.scenesManager.UnloadScene(Scenes.MainMenu);
    }

    void Step2()
    {

    }

    void Step1()
    {
        app.mvcStart.Invoke();
    }

    void IntroEnded()
    {

    }
}
