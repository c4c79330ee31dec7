using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Template for a child controller. It registers with the hub once the app exists and listens for
/// notifications.
/// </summary>
public class TemplateControllerChild : MVCElement , InGamePlayNotifiable, RegistrableInGameplayController
{
    public InGamePlayModel inGamePlayModel;

    public List<InGamePlayNotifiable> inGameplayControllers = new List<InGamePlayNotifiable>();

    #region UNITY METHODS

    private void OnEnable()
    {
        StartCoroutine(WaitForMVCApplication());
    }

    private void OnDisable()
    {
        if (app != null)
            UnregisterInGameplayController(this);
    }

    #endregion

    #region MAIN METHODS


    public void MVCStart()
    {
        // Unsubscribes on the first start call, so this handler runs at most once per
        // subscription.
        app.mvcStart -= MVCStart;
    }

    public void OnInGamePlayNotification(string action, Object target, params object[] data)
    {
        switch (action)
        {
            // USE THIS NOTIFACTION TO SOLVE EVENTS THAT CAN HAPPEN GLOBALLY INSIDE THE APP // EX INPUT SAVE ETC

            default:

                break;
        }
    }

    public void UnregisterInGameplayController(InGamePlayNotifiable inGamePlayController)
    {
        app.controller.InGameController.inGameplayControllers.Remove(inGamePlayController);
    }

    /// <summary>
    /// Creates the hub list if it is null, then adds this controller. Calling it again adds the
    /// controller again; OnDisable removes it.
    /// </summary>
    public void AddToInGameplayControllerList(RegistrableInGameplayController controller)
    {
          if (app.controller.InGameController.inGameplayControllers == null)
        {
            app.controller.InGameController.inGameplayControllers = new System.Collections.Generic.List<InGamePlayNotifiable>();
        }
        app.controller.InGameController.inGameplayControllers.Add(controller);
    }


    IEnumerator WaitForMVCApplication()
    {
        while (app == null)
        {
            yield return new WaitForEndOfFrame();
        }
        AddToInGameplayControllerList(this);
        app.mvcStart += MVCStart;
    }

    #endregion

}
