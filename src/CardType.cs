/*
 * Names the three categories a card can belong to.
 */
using UnityEngine;

public enum CardType
{
    Weapon,
    Armor,
    Skill
}
