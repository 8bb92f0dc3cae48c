using System;

namespace GoogleMobileAds.Common {

  /// <summary>
  /// This interface defines behavior expected by an loader used to request ads from the native
  /// network SDKs.
  /// </summary>
  public interface IAdLoaderClient {

    /// <summary>
    /// Occurs when the ad loader fails to request an ad from the Google Mobile Ads network.
    /// </summary>
    event EventHandler<Api.AdFailedToLoadEventArgs> OnAdFailedToLoad;

    /// <summary>
    /// Occurs when the ad loader successfully requests an ad from the Google Mobile Ads network.
    /// </summary>
    event EventHandler<Api.CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;


    /// <summary>
    /// Sends a request to Google for an Ad.
    /// </summary>
    /// <param name="request">An object containing targeting information, which is used to return
    /// more relevant ads.</param>
    void LoadAd(GoogleMobileAds.Api.AdRequest request);
  }
}
