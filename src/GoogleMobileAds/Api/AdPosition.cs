/*
 * Lists the seven fixed screen anchors a banner can use: four corners, top and bottom edges, and
 * the centre.
 */
namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the positions on the screen where BannerView ads can be placed.
    /// </summary>
    public enum AdPosition
    {
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
        Center
    }
}
