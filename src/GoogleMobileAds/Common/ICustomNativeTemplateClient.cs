/*
 * Declares a custom native template ad client: template id, image bytes and text per asset key,
 * asset names, and click and impression reporting.
 */
#region

using System.Collections.Generic;

#endregion

namespace GoogleMobileAds.Common
{
    internal interface ICustomNativeTemplateClient
    {
        string GetTemplateId();

        byte[] GetImageByteArray(string key);

        List<string> GetAvailableAssetNames();

        string GetText(string key);

        void PerformClick(string assetName);

        void RecordImpression();
    }
}
