/// <summary>
/// Held by InGameplayModel; nothing uses it yet.
/// </summary>
public class ObjectPool
{
}
