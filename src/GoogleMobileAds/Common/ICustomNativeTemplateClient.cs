/*
 * Contract a platform client implements for one loaded custom native template ad: the template ID,
 * text and image bytes looked up by asset name key, the list of available asset names, and the
 * calls that report a click on an asset and an impression.
 */
using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    public interface ICustomNativeTemplateClient
    {
        // Retrieves the custom native template ID.
        string GetTemplateId();

        // Gets the image at the given key as a byte array.
        byte[] GetImageByteArray(string key);

        // Gets all the available asset names associated with this native template.
        List<string> GetAvailableAssetNames();

        // Gets the text associated with the given key.
        string GetText(string key);

        // Performs a click action for the asset with the given name.
        void PerformClick(string assetName);

        // Records an impression.
        void RecordImpression();
    }
}
