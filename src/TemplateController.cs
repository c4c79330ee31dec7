using UnityEngine;
using System.Collections;
using System.Collections.Generic;

// NOTE // THIS IS A CORE CONTROLLER TO ALL THE APP // THIS TAKE CARE OF THE NOTIFACTIONS

public class TemplateController : MVCElement , InGamePlayNotifiable
{
    /// <summary>
    /// Central notification hub. Every notification is forwarded to each registered controller.
    /// </summary>
    public InGamePlayModel inGamePlayModel;

    public List<InGamePlayNotifiable> inGameplayControllers = new List<InGamePlayNotifiable>();

    #region UNITY METHODS

    void Start()
    {
        StartCoroutine(WaitForMVCApplication());
    }

    void OnDisable()
    {
        app.mvcStart -= MVCStart;
    }

    #endregion

    #region MAIN METHODS

    public void MVCStart()
    {
       
    }

    public void OnInGamePlayNotification(string action, Object target, params object[] data)
    {
        // The forward happens before the local switch, so registered controllers react first.
        NotifyAllInGamePlayControllers(action, target, data);

        switch (action)
        {
            // USE THIS NOTIFACTION TO SOLVE EVENTS THAT CAN HAPPEN GLOBALLY INSIDE THE APP // EX INPUT SAVE ETC

            default:

                break;
        }
    }

    public void UnregisterInGameplayController(InGamePlayNotifiable inGamePlayController)
    {

    }

    public void NotifyAllInGamePlayControllers(string action, Object target, params object[] data)
    {
        // The count is read once before the loop, so a controller added while the loop runs is not
        // notified in this pass.
        int inGamePlayControllerCount = inGameplayControllers.Count;

        for (int index = 0; index < inGamePlayControllerCount; index++)
        {
            inGameplayControllers[index].OnInGamePlayNotification(action, target, data);
        }
    }

    IEnumerator WaitForMVCApplication()
    {
        while (app == null)
        {
            yield return new WaitForEndOfFrame();
        }

        app.mvcStart += MVCStart;
    }

    #endregion

}
