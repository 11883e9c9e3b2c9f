namespace GoogleMobileAds.Common
{
  using System;

  using GoogleMobileAds.Api;

  // This allows for different underlying implementations to be used on different platforms.
  // Only platform specific classes need to be referenced by the public interfaces.
  public interface IAdLoaderClient
  {
     // Called when an ad of type CustomNativeTemplateAd is loaded by the google mobile ads
    // plugin for Unity.
    event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;


          // Called when an ad fails to load.
    event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

            // Loads an ad.
        void LoadAd(AdRequest request);
  }
}
