/*
 * Base ad contract: initialise the provider and report its name.
 */
namespace TalroDor.Ads
{
    public interface IIBase
    {
		void Init();
		string Name();
	}
}
