/*
 * Room kinds, where Combat is the only one and has value zero.
 */
using UnityEngine;

public enum RoomType
{
   Combat
}
