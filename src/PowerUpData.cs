using System;

/// <summary>
/// A power-up is a Weapon; FightSystem casts the current power-up to it.
/// </summary>
[Serializable]
public class PowerUpData : Weapon
{
}
