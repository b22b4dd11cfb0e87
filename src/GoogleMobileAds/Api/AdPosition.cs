namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents where ads will appear when displayed.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Ads appear in the top center of the screen.
        /// </summary>
        Top,

        /// <summary>
        /// Ads appear in the bottom center of the screen.
        /// </summary>
        Bottom,

        /// <summary>
        /// Ads appear in the top left corner of the screen.
        /// </summary>
        TopLeft,

        /// <summary>
        /// Ads appear in the top right corner of the screen.
        /// </summary>
        TopRight,

        /// <summary>
        /// Ads appear in the bottom left corner of the screen.
        /// </summary>
        BottomLeft,

        /// <summary>
        /// Ads appear in the bottom right corner of the screen.
        /// </summary>
        BottomRight,

        /// <summary>
        /// Ads appear in the center of the screen.
        /// </summary>
        Center
    }
}
