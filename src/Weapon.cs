using System;

/// <summary>
/// The player's current power-up; the one named "none" means no power-up.
/// </summary>
[Serializable]
public class Weapon
{
	public string name;
	public float damage;
	public float totalDamagePerAmmo;
	public int reloadTime;
}
