using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// Asks the ad SDK for the video ad at the menu and the banner at the end of a match.
/// </summary>
public class AdMob : MonoBehaviour
{
    private string bannerId = "banner";
    private string videoId = "video";
    private BannerView banner;
    private InterstitialAd video;

    public void LoadAdBanner()
    {
        banner = new BannerView(bannerId, AdPosition.Bottom);
        banner.OnAdFailedToLoad += Failed;
        banner.LoadAd(new AdRequest());
    }

    /// <summary>
    /// The video is shown as soon as it has loaded.
    /// </summary>
    public void DoVideoAd()
    {
        video = new InterstitialAd(videoId);
        video.OnAdLoaded += (sender, args) => video.Show();
        video.OnAdFailedToLoad += Failed;
        video.LoadAd(new AdRequest());
    }

    private void Failed(object sender, AdFailedToLoadEventArgs args)
    {
        Debug.Log("Ad failed to load: " + args.Message);
    }
}
