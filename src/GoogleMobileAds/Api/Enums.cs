namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Screen anchor for an ad.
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
    public enum NativeAdType
    {
        CustomTemplate,
    }

    /// <summary>
    /// Designates the enum that represents the gender options for Gender
    /// targeting in AdMob.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Values are explicit, so reordering members keeps their numbers.
        /// </summary>
        Unknown = 0,
        Male = 1,
        Female = 2
    }
}
