/*
 * Banner ad contract to show, hide and destroy a banner, on top of the base setup.
 */
namespace TalroDor.Ads
{
	public interface IBanner : IIBase
	{
		void  ShowBanner ();
		void  HideBanner ();
		void  DestroyBanner ();
	}
}
