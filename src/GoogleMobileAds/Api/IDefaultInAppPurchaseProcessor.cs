namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Indicates that an in-app purchase result is valid. The default behavior is for the client to
    /// consume the purchased non-consumable, if necessary. Valid for consumables and subscriptions.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);
        /// <summary>
        /// Lets the app accept or reject a purchase by its SKU before it is processed.
        /// </summary>
        bool IsValidPurchase(string sku);
        string AndroidPublicKey
        {
            get;
        }
    }
}
