using System;
using UnityEngine.UI;

/// <summary>
/// One colour's guardian HUD: its ammo slider and button, and whether that colour is unlocked.
/// </summary>
[Serializable]
public class GuardianHUD
{
	public Slider guardianSlider;
	public Button guardianHUDButton;
	public bool unlocked;
}
