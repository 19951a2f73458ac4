namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Identifies the positions supported by the SmartBanner.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Values for top positions.
        /// </summary>
        Top,

        /// <summary>
        /// Values for bottom positions.
        /// </summary>
        Bottom,

        /// <summary>
        /// Values for top left position.
        /// </summary>
        TopLeft,

        /// <summary>
        /// Values for top right position.
        /// </summary>
        TopRight,

        /// <summary>
        /// Values for bottom left position.
        /// </summary>
        BottomLeft,

        /// <summary>
        /// Values for bottom right position.
        /// </summary>
        BottomRight,

        /// <summary>
        /// Values for center position.
        /// </summary>
        Center
    }
}
