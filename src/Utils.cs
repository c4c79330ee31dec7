/// <summary>
/// Shortcuts for acessing common properties of the application.
/// </summary>
public abstract class Utils
{
	/// <summary>
	/// Shortcut to the single application instance; null until MVCApplication has set it.
	/// </summary>
	public static MVCApplication app
	{
		get {return MVCApplication.instance;}
	}
}
