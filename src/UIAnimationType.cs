/// <summary>
/// UI animation kinds for a screen entering or exiting.
/// </summary>
public enum UIAnimationType
{
    EnterScreen,
    ExitScreen
}
