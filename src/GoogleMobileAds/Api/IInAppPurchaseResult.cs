namespace GoogleMobileAds.Api
{
    /// <summary>
    /// An interface for in-app purchases.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        string ProductId
        {
            get;
        }

        /// <summary>
        /// Completes the purchase identified by ProductId once the app is done with it.
        /// </summary>
        void FinishPurchase();
    }
}
