/*
 * Tears gameplay down in order: it resets the in-game model and clears the in-game controller
 * list, then deactivates the model, controller and view objects. app is fetched in the first step,
 * and the second step relies on it.
 */
using UnityEngine;

public class GameplayReseter
{
    public MVCApplication app;
    public void Reset()
    {
        ResetGameplayModels();
        DisableGamePlayApplicationComponents();
    }
    private void ResetGameplayModels()
    {
        app = MVCApplication.instance;
        app.model.InGameplayModel.ResetModel();
        app.model.InGameplayModel.gameObject.SetActive(false);
        app.controller.InGameController.inGameplayControllers.Clear();
    }

    private void DisableGamePlayApplicationComponents()
    {
        app.controller.InGameController.gameObject.SetActive(false);
        app.view.IngameplayView.gameObject.SetActive(false);
    }
}
