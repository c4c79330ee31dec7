/// <summary>
/// Index into WorldView.bgBuildingScenePieces; the middle of its five pieces is 2.
/// </summary>
public enum BackGroundScenePieces
{
	MiddleSupermarket = 2
}
