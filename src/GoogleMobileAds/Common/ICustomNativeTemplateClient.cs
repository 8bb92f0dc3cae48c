using System.Collections.Generic;

namespace GoogleMobileAds.Common {
  /// <summary>
  /// This interface defines behaviors that an platform native custom template ad object should have.
  /// </summary>
  public interface ICustomNativeTemplateClient {

    /// <summary>
    /// Gets the ID of the native custom template.
    /// </summary>
    /// <returns>The template ID.</returns>
    string GetTemplateId();

    /// <summary>
    /// Returns the ad asset (image) as an array of bytes corresponding to the given key.
    /// </summary>
    /// <param name="key">Key to be mapped to an image asset.</param>
    /// <returns>The image byte array corresponding to the given key.</returns>
    byte[] GetImageByteArray(string key);

    /// <summary>
    /// Gets the list of available asset keys.
    /// </summary>
    /// <returns>The available asset keys.</returns>
    List<string> GetAvailableAssetNames();

    /// <summary>
    /// Gets the text asset corresponding to the given key.
    /// </summary>
    /// <param name="key">Key to be mapped onto a text asset.</param>
    /// <returns>A string corresponding to the given key.</returns>

    string GetText(string key);

    /// <summary>
    /// Informs the Google Mobile Ads SDK that the associated asset was clicked and triggers that
    /// click.
    /// </summary>
    /// <param name="assetName">Key corresponding to the asset that was clicked.</param>
    void PerformClick(string assetName);

    /// <summary>
    /// Records an impression and triggers the native ad network SDKs impression recording flow.
    /// </summary>
    void RecordImpression();
  }
}
