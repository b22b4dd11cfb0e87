namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Native ad type.
    /// </summary>
    public enum NativeAdType
    {
        /// <summary>
        /// The only available native ad type. This ad type is implemented in the mediation
        /// adapters using platform native ads.
        /// </summary>
        CustomTemplate,
    };
}
