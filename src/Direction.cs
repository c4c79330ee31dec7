/*
 * The four cardinal directions, in the order Up, Down, Left, Right.
 */
using UnityEngine;

public enum Direction
{
    Up,
    Down,
    Left,
    Right,
}
