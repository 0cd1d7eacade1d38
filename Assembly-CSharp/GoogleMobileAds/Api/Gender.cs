/*
 * Enumerates gender values, with Unknown as the first, default member.
 */
namespace GoogleMobileAds.Api
{
    public enum Gender
    {
        Unknown,
        Male,
        Female
    }
}
