// Plain stand-in for the AdMob ad service: an interstitial loads at once and prints when it shows.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest { }

    public class InterstitialAd
    {
        readonly string adUnitId;
        bool loaded;
        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }
        public void LoadAd(AdRequest request) => loaded = true;
        public bool IsLoaded() => loaded;
        public void Show() { loaded = false; Console.WriteLine("Interstitial ad " + adUnitId + " shows."); }
        public void Destroy() => loaded = false;
    }
}
