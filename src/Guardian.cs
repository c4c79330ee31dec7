using System;

/// <summary>
/// One guardian: colour, number within its colour, ammo, damage and level. GuardianNumber is the
/// guardianNumber field.
/// </summary>
[Serializable]
public class Guardian
{
	public GuardiansColors guardianColor;
	public ProgressionSystemData progression = new ProgressionSystemData ();
	public int guardianNumber;
	public int ammo;
	public bool isEnabled;
	public int attackDamage;
	public int damageTurn;

	public int GuardianNumber
	{
		get
		{
			return this.guardianNumber;
		}
		set
		{
			this.guardianNumber = value;
		}
	}
}
