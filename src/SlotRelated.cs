/*
 * Small enums for stages, tutorial steps and guardian colours, with none as the last colour.
 */
using UnityEngine;

public enum Stages
{
    stage1
}
public enum Tutorial
{
    EnterGame,
    AfterFirstSpin,
    Battle,
    AfterBattle, 
    FifthSpin,
	Room
}
public enum GuardiansColors
{
    yellow,
    green,
    blue,
    none
}
