// Stands in for the mobile ad SDK: there is no ad network here, so every load fails at once
// through OnAdFailedToLoad.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class CustomNativeEventArgs : EventArgs
    {
    }

    public class BannerView
    {
        public BannerView(string adUnitId, AdPosition position)
        {
        }

        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public void LoadAd(AdRequest request)
        {
            OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No ad network is here" });
        }
    }

    public class InterstitialAd
    {
        public InterstitialAd(string adUnitId)
        {
        }

        public event EventHandler<EventArgs> OnAdLoaded;

        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        public void LoadAd(AdRequest request)
        {
            OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "No ad network is here" });
        }

        /// <summary>
        /// Does nothing here; the real InterstitialAd displays a loaded ad full screen.
        /// </summary>
        public void Show()
        {
        }
    }
}
