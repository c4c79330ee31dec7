/*
 * Roulette kinds: combat, special and treasure, in that order.
 */
using UnityEngine;

public enum RouletteType
{
	Combat,
	Special,
	Treasure
}
