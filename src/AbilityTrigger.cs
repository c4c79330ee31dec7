/*
 * Lists the events that can fire an ability, plus always-on passives.
 */
using UnityEngine;

public enum AbilityTrigger
{
    OnHit,
    OnTakeHit,
    OnCrit,
    OnParry,
    OnDeath,
    Passive
}
