/*
 * Holds gameplay setup steps: Initialize is empty, and a private helper activates the in-game
 * model, controller and view objects.
 */
using UnityEngine;

public class GameplayInitializer
{
    private MVCApplication app;
    public void Initialize()
    {
    }
    private void ActiveApplicationComponents()
    {
        app.model.InGameplayModel.gameObject.SetActive(true);
        app.controller.InGameController.gameObject.SetActive(true);
        app.view.IngameplayView.SetActive(true);
    }
    private void InstantiateRoulette()
    {

    }
}
