// Stand-in for the Google Mobile Ads plugin (GoogleMobileAds.Api): the types that IAdLoaderClient names.
namespace GoogleMobileAds.Api
{
    public class AdRequest { }

    public class CustomNativeEventArgs : System.EventArgs { }

    public class AdFailedToLoadEventArgs : System.EventArgs { }
}
