// Stand-in for the ad SDK type that src/GoogleMobileAds/Api/UtilsAdEvent.cs names: an empty type, no ads.
namespace GoogleMobileAds.Api
{
    public class CustomNativeTemplateAd { }
}
