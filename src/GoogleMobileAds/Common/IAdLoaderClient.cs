using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// A platform client loads ads and reports the result through these two events.
    /// </summary>
    public interface IAdLoaderClient
    {
        // Raised when an ad received an error.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Raised when a custom native template ad has been successfully loaded.
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        // Loads an ad using the AdRequest.
        void LoadAd(AdRequest request);
    }
}
