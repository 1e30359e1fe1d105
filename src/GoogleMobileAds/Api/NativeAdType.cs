/*
 * The only native ad kind is CustomTemplate, which is zero and thus the default.
 */
namespace GoogleMobileAds.Api
{
    public enum NativeAdType
    {
        CustomTemplate = 0
    }
}
