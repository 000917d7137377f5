namespace GoogleMobileAds.Api
{
    /// <summary> Represents the predefined positions of a banner view. </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Members are declared in this order, so their values run from 0 to 5.
        /// </summary>
        Top,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight  
    };
}
