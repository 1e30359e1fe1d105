/*
 * Ad targeting gender values; Unknown is zero, so default(Gender) is Unknown.
 */
namespace GoogleMobileAds.Api
{
    public enum Gender
    {
        Unknown = 0,
        Male = 1,
        Female = 2
    }
}
