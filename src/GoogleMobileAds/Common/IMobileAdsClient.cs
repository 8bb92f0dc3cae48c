namespace GoogleMobileAds.Common {

  /// <summary>
  /// This interface defines behavior expected by the base object used to control and configure the
  /// native SDKs.
  /// </summary>
  public interface IMobileAdsClient {

    /// <summary>
    /// Initializes the Google Mobile Ads SDK with a Google AdMob app ID.
    /// </summary>
    /// <param name="appId">Your admob app ID</param>
    void Initialize(string appId);

    /// <summary>
    /// Sets the global app volume.
    /// </summary>
    /// <param name="volume">The app volume.</param>
    void SetApplicationVolume(float volume);

    /// <summary>
    /// Mutes or unmutes the global app volume.
    /// </summary>
    /// <param name="muted">If set to <c>true</c> app volume is muted.</param>
    void SetApplicationMuted(bool muted);

    /// <summary>
    /// iOS only: set whether or not app should be paused with global pause.
    /// </summary>
    /// <param name="pause"> if set to <c> true </c> app should be paused
    /// when goes to background.</param>
    void SetiOSAppPauseOnBackground(bool pause);
  }
}
