using GoogleMobileAds.Api;
using UnityEngine;

/// <summary>
/// Loads an AdMob interstitial at the start of each run and shows it at the end of every few games.
/// </summary>
public class AdsManager : MonoBehaviour
{
    public string interstitialId = "YOUR_INTERSTITIAL_ID";
    public int gamesBetweenAds = 3;

    private InterstitialAd interstitial;
    private int gamesPlayed;

    public void CargarInterstitialAdmob()
    {
        if (interstitial != null)
        {
            interstitial.Destroy();
        }
        interstitial = new InterstitialAd(interstitialId);
        interstitial.LoadAd(new AdRequest());
    }

    public void CheckAds()
    {
        gamesPlayed++;
        if (gamesPlayed % gamesBetweenAds == 0 && interstitial != null && interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }
}
