namespace GoogleMobileAds.Api {

  /// <summary>
  /// Defines The AdPosition enum.
  /// </summary>
  public enum AdPosition { Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight, Center }
}
