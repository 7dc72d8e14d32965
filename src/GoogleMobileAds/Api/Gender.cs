/*
 * Three gender values, with Unknown first so it is the enum's default value.
 */
namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents gender values that can be attached to an ad request.
    /// </summary>
    public enum Gender
    {
        Unknown,
        Male,
        Female,
    }
}
