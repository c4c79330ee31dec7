/*
 * Stores the application instance, then branches on the scene; the Gameplay case takes no action.
 */
using UnityEngine;



public class SceneInitializer
{
    public MVCApplication app;

    public void InitializeScene(Scenes _sceneToinitialize)
    {
        app = MVCApplication.instance;
        switch (_sceneToinitialize)
        {
            case Scenes.Gameplay:
                break;
        }
    }
}
