namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Defines the different position options for aligning the banner view on the screen.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Align the banner view to the top of the screen.
        /// </summary>
        Top = 0,

        /// <summary>
        /// Align the banner view to the bottom of the screen.
        /// </summary>
        Bottom = 1,

        /// <summary>
        /// Align the banner view to the upper left of the screen.
        /// </summary>
        TopLeft = 2,

        /// <summary>
        /// Align the banner view to the upper right of the screen.
        /// </summary>
        TopRight = 3,

        /// <summary>
        /// Align the banner view to the lower left of the screen.
        /// </summary>
        BottomLeft = 4,

        /// <summary>
        /// Align the banner view to the lower right of the screen.
        /// </summary>
        BottomRight = 5
    };
}
