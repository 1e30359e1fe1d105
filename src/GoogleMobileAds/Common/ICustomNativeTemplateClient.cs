/*
 * The contract for a loaded custom native template ad: read its template ID and its assets by key
 * as text or image bytes, and report clicks and impressions.
 */
using System.Collections.Generic;
using GoogleMobileAds;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Common
{
    public interface ICustomNativeTemplateClient
    {

        string GetTemplateId();
        byte[] GetImageByteArray(string key);
        List<string> GetAvailableAssetNames();
        string GetText(string key);
        void PerformClick(string assetName);
        void RecordImpression();
    }
}
