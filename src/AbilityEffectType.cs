/*
 * Lists the kinds of effect an ability can apply in combat.
 */
using UnityEngine;

public enum AbilityEffectType
{
    Steal,
    DamageOverTime,
    CounterAttack   
}
