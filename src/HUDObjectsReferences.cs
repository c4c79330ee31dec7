/*
 * Holds scene references to the canvas, the shop and upper HUD managers and the roulette, and
 * waits each end of frame until the inherited app reference exists before subscribing MVCStart to
 * app.mvcStart. Unlike HUDManager, it never assigns itself to an app field.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HUDObjectsReferences : MVCElement
{
    public List<NotifiableHUD> notifiableHUDList;
    public GameObject canvas;
    public ShopsHUDManager shopsHUDManager;
    public UpperHUDManager healthAndArmorHUD;
    public GameObject roulette;
    void Awake()
    {
        StartCoroutine(WaitForApplication());
    }

    void MVCStart()
    {

    }

    public void NotifyHUDChange(string HUDNotification, int value)
    {
        switch (HUDNotification)
        {

        }
    }

    public void SetCanvasCamera()
    {
        app.view.canvas.GetComponent<Canvas>().worldCamera = Camera.main;
    }


    IEnumerator WaitForApplication()
    {
        while (app == null)
        {
            yield return new WaitForEndOfFrame();
        }
        app.mvcStart += MVCStart;
    }
}
