/*
 * The only value, CustomTemplate, is therefore also the enum's default value.
 */
namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the types of unified native ads.
    /// </summary>
    public enum NativeAdType
    {
        CustomTemplate
    }
}
