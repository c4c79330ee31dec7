using System;

/// <summary>
/// A level with its experience, for guardians and the player's progressions.
/// </summary>
[Serializable]
public class ProgressionSystemData
{
	public int CurrentLevel { get; set; }

	public int CurrentExperience { get; set; }

	public int MaxLevel { get; set; }
}
