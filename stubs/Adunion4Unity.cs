// Stand-in for the ad kit: no ads are had here, so each call prints what would show.
using UnityEngine;

public class Adunion4Unity
{
    public static readonly Adunion4Unity Instance = new Adunion4Unity();

    public void showInterstitialAd(string name) { Debug.Log("ad: interstitial " + name); }
    public void showBannerAd(int position) { Debug.Log("ad: banner " + position); }
    public void closeBannerAd() { Debug.Log("ad: banner closed"); }
    public void linkTo(string name) { Debug.Log("ad: link " + name); }
    public void destroy() { Debug.Log("ad: kit closed"); }
}
