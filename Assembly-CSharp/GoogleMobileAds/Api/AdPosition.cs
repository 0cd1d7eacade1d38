/*
 * Enumerates the two screen edges, top or bottom, for placement.
 */
namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Top,
        Bottom
    }
}
