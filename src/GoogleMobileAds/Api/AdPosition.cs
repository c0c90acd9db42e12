/*
 * Lists the seven screen anchors where a banner or native express ad view can be placed: the top
 * and bottom edges, the four corners and the center. IBannerClient.CreateBannerView and
 * INativeExpressAdClient.CreateNativeExpressAdView each take one.
 */
#region


#endregion

namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Each anchor has an explicit number from 0 to 6, so its value does not shift if members are
    /// reordered.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Banner ad appears at the top of the screen in landscape and portrait mode.
        /// </summary>
        Top = 0,
        /// <summary>
        /// Banner ad appears at the bottom of the screen in landscape and portrait mode.
        /// </summary>
        Bottom = 1,
        /// <summary>
        /// Banner ad appears in the top-left corner of the screen in landscape and portrait mode.
        /// </summary>
        TopLeft = 2,
        /// <summary>
        /// Banner ad appears in the top-right corner of the screen in landscape and portrait mode.
        /// </summary>
        TopRight = 3,
        /// <summary>
        /// Banner ad appears in the bottom-left corner of the screen in landscape and portrait mode.
        /// </summary>
        BottomLeft = 4,
        /// <summary>
        /// Banner ad appears in the bottom-right corner of the screen in landscape and portrait mode.
        /// </summary>
        BottomRight = 5,
        /// <summary>
        /// Banner ad appears at the center of the screen in landscape and portrait mode.
        /// </summary>
        Center = 6
    }
}
