/*
 * A controller that can add other registrable controllers to an in-gameplay list.
 */
using UnityEngine;

public interface RegistrableInGameplayController : InGamePlayNotifiable
{
    void AddToInGameplayControllerList(RegistrableInGameplayController controller);
}
