// Stand-in for the Google Mobile Ads plug-in: the banner position enum.
namespace GoogleMobileAds.Api
{
	public enum AdPosition
	{
		Bottom
	}
}
