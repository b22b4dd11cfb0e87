namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Handles custom in-app purchases.
    /// </summary>
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary>
        /// Receives each custom purchase, whose outcome goes back through RecordResolution.
        /// </summary>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }
}
