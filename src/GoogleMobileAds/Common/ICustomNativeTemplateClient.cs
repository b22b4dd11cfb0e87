using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Reads one loaded custom native template ad by asset name. GetAvailableAssetNames lists the
    /// names that GetText, GetImageByteArray and PerformClick take, and RecordImpression takes no
    /// name because it counts the ad as a whole.
    /// </summary>
    internal interface ICustomNativeTemplateClient
    {
        /// <summary>
        /// Returns the template id of the native template ad that was just loaded.
        /// </summary>
        string GetTemplateId();

        /// <summary>
        /// Returns the image byte array given the key.
        /// </summary>
        byte[] GetImageByteArray(string key);

        /// <summary>
        /// Returns a collection of the native template ad asset names.
        /// </summary>
        List<string> GetAvailableAssetNames();

        /// <summary>
        /// Returns the string value given the key.
        /// </summary>
        string GetText(string key);

        /// <summary>
        /// Performs a click on the custom native template ad.
        /// </summary>
        void PerformClick(string assetName);

        /// <summary>
        /// Records an impression on the custom native template ad.
        /// </summary>
        void RecordImpression();
    }
}
