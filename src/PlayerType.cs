/*
 * Player kinds, with None at value zero as the default.
 */
using UnityEngine;

public enum PlayerType
{
    None,
    Type1,
    Type2,
    Type3
}
