/*
 * Top-level game states, running from the menu through a fight to a new game.
 */
using UnityEngine;

public enum GameStates
{
    Menu,
    Gameplay,
    Fight,
    Paused,
    Checkpoint,
    NewGame
}
