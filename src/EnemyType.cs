/*
 * Enemy kinds, where declaration order fixes each value, starting at zero for Goblin.
 */
using UnityEngine;

public enum EnemyType
{
    Goblin,
    Dragon,
    Golem,
    Bat,
    Mole,
    Yeti,
    Frog
}
