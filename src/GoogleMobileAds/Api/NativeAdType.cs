/*
 * Lists the kinds of native ad; only CustomTemplate is defined.
 */
using GoogleMobileAds.Common;

namespace GoogleMobileAds.Api
{
    public enum NativeAdType
    {
        CustomTemplate
    }
}
