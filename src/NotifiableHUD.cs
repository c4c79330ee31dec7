/*
 * Extends IEventSystemHandler so that Unity's ExecuteEvents can deliver HUD value changes.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public interface NotifiableHUD : IEventSystemHandler
{
    void ChangeHUDValue(int value);
}
