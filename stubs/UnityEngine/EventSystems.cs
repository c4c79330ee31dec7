// Stand-in for the Unity engine's EventSystems base types (names only); not the engine.
namespace UnityEngine.EventSystems
{
	public interface IEventSystemHandler { }

	public abstract class UIBehaviour : MonoBehaviour
	{
		public virtual bool IsActive () { return isActiveAndEnabled; }
	}
}
