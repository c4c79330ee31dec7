/*
 * Card rarity tiers, where rarity1 is the single tier and has value zero.
 */
using UnityEngine;

public enum CardRarity
{
    rarity1,
}
