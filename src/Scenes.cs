/*
 * Scene identifiers for gameplay, the checkpoint, the main menu and loading.
 */
using UnityEngine;

public enum Scenes
{
    Gameplay,
    CheckPoint,
    MainMenu,
	Loading
}
