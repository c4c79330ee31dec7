/// <summary>
/// Minimal MVCElement that implements ResetableModel with an empty ResetModel.
/// </summary>
public class TemplateModel : MVCElement, ResetableModel
{
	public void ResetModel()
	{
	}
}
