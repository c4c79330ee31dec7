/*
 * Holds the Weapon definitions assigned in the inspector for shotgun, automatic, minigun and a
 * none entry. None has only a getter, so that entry can be set only through its serialized field.
 */
using UnityEngine;

public class WeaponsModel : MVCElement
{
	[SerializeField]
	private Weapon shotgun;

	[SerializeField]
	private Weapon automatic;

	[SerializeField]
	private Weapon minigun;

	[SerializeField]
	private Weapon none;

	public Weapon Shotgun
	{
		get
		{
			return this.shotgun;
		}
		set
		{
			this.shotgun = value;
		}
	}

	public Weapon Automatic
	{
		get
		{
			return this.automatic;
		}
		set
		{
			this.automatic = value;
		}
	}

	public Weapon Minigun
	{
		get
		{
			return this.minigun;
		}
		set
		{
			this.minigun = value;
		}
	}

	public Weapon None
	{
		get
		{
			return this.none;
		}
	}
}
