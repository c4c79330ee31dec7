using System;

/// <summary>
/// The tutorial shown when the player reaches tutorialIndex in the first stage.
/// </summary>
[Serializable]
public class TutorialData
{
	public int tutorialIndex;
	public Tutorial tutorial;
}
