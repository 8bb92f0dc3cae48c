namespace GoogleMobileAds.Api {

  /// <summary>
  /// Defines the NativeAdType enum.
  /// </summary>
  public enum NativeAdType { CustomTemplate }
}
