/*
 * Holds serialized references to the input and in-game play controllers and public roulette, world
 * and player controllers, and toggles the in-game play controller.
 */
using UnityEngine;

public class MVCController : MVCElement{

    [SerializeField]
    private InputController inputController;
    public InputController InputController 
    {
        get { return inputController; }
        set { inputController = value; }
    }

    [SerializeField]
    private InGamePlayController inGameController;
    public InGamePlayController InGameController
    {
        get { return inGameController; }
        set { inGameController = value; }
    }

    public RouletteController rouletteController;
    public WorldController worldController;
    public PlayerController playerController;


    public virtual void OnNotification(string action, Object target, params object[] data)
    {
    }

    public void DeactivateIngamplayController()
    {
        // Disabling runs its OnDisable, which unsubscribes MVCStart from app.mvcStart.
        inGameController.enabled = false;
    }

    public void ActivateIngamplayController()
    {
        // Enabling runs its OnEnable, which waits for app and resubscribes MVCStart.
        inGameController.enabled = true;
        app.view.ActivateView();
    }
}
