/*
 * Resetting stores the application instance and does nothing with the scene argument.
 */
using UnityEngine;

public class SceneReseter
{
    public MVCApplication app;
    GameplayReseter gameplayReseter = new GameplayReseter();

    public void ResetScene(Scenes _sceneToReset)
    {
        app = MVCApplication.instance;
    }
}
