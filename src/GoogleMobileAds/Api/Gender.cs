namespace GoogleMobileAds.Api {

  /// <summary>
  /// Values are explicit, so reordering members does not change their numbers.
  /// </summary>
  public enum Gender {
    // Unknown gender.
    Unknown = 0,

    // Indicates the user is male.
    Male = 1,

    // Indicates the user is female.
    Female = 2
  }
}
