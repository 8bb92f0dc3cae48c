using UnityEngine;
using GoogleMobileAds.Api;

/// <summary>
/// Single shared instance kept across scene loads, like AudioManager. Shows the interstitials and
/// opens the Facebook and More Games links that the scene sets.
/// </summary>
public class AdmobHandler : MonoBehaviour
{
    public static AdmobHandler instance;
    public string interstitialId;
    public string facebookUrl;
    public string moreGameUrl;
    private InterstitialAd interstitial;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            RequestInterstitial();
        }
    }

    private void RequestInterstitial()
    {
        interstitial = new InterstitialAd(interstitialId);
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    /// <summary>
    /// Shows the loaded interstitial, then loads the next one.
    /// </summary>
    public void ShowInterstitial()
    {
        if (interstitial.IsLoaded())
        {
            interstitial.Show();
            RequestInterstitial();
        }
    }

    public void ShowFacebook()
    {
        Application.OpenURL(facebookUrl);
    }

    public void ShowMoreGame()
    {
        Application.OpenURL(moreGameUrl);
    }
}
