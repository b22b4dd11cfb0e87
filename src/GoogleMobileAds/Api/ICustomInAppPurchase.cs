namespace GoogleMobileAds.Api
{
    /// <summary>
    /// A custom in-app purchase whose resolution is recorded by the app.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        string ProductId
        {
            get;
        }

        /// <summary>
        /// Reports to the app how this purchase ended, as a PurchaseResolutionType.
        /// </summary>
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
