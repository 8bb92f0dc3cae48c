// Stand-in for the ad SDK, not the SDK itself: the types that src/ names. An interstitial loads at
// once; showing it prints that it is shown and counts it. It shows ads to nobody and pays nothing.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }

    public class InterstitialAd
    {
        public static int shown;
        bool loaded;

        public InterstitialAd(string adUnitId) { }

        public void LoadAd(AdRequest request) => loaded = true;

        public bool IsLoaded() => loaded;

        public void Show()
        {
            loaded = false;
            shown++;
            Console.WriteLine("Interstitial shown");
        }
    }
}
