namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Declares the desired gender for targeted ads.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown gender.
        /// </summary>
        Unknown,

        /// <summary>
        /// Male protagonist (presenting as male) preferred.
        /// </summary>
        Male,

        /// <summary>
        /// Female protagonist (presenting as female) preferred.
        /// </summary>
        Female,
    };
}
