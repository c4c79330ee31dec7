/*
 * Four loot kinds: chest, gold, equipment and weapon.
 */
using UnityEngine;

public enum LootType
{
    Chest,
    Gold,
    Equipment,
    Weapon
}
