// Stand-ins for the Google Mobile Ads plug-in's AdSize and AdRequest, the types that
// IGoogleMobileAdsBannerClient names; nothing in the game builds or sends one.
namespace GoogleMobileAds.Api
{
	public class AdSize
	{
	}

	public class AdRequest
	{
	}
}
