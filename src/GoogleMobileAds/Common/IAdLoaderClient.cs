/*
 * Contract a platform ad loader implements: LoadAd takes an AdRequest, and the result comes back
 * through one of the two events, a failure or a loaded custom template ad.
 */
using System;

using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    public interface IAdLoaderClient
    {
        // Raised when an ad request failed to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Raised when a custom template ad is loaded.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Load an AdRequest.
        void LoadAd(AdRequest request);
    }
}
