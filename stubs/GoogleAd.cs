// Stand-in for the Google ad network: no ads are fetched or shown. Each ad prints a line instead,
// counts as loaded unless a test sets it not loaded, and a reward ad pays its reward at once.
using UnityEngine;

public class GoogleAd : MonoBehaviour
{
    public bool rewardAdLoaded = true;
    public bool interstitialAdLoaded = true;

    public bool IsRewardAdLoaded()
    {
        return rewardAdLoaded;
    }

    public void ShowGoogleRewardAd()
    {
        Debug.Log("GoogleAd: reward ad played");
        AdManager.instance.OnAdCompleted();
    }

    public bool IsInterstitialAdLoaded()
    {
        return interstitialAdLoaded;
    }

    public void ShowInterstitialAd()
    {
        Debug.Log("GoogleAd: interstitial ad shown");
    }

    public void ShowBannerAd()
    {
        Debug.Log("GoogleAd: banner shown");
    }

    public void HideBannerAd()
    {
        Debug.Log("GoogleAd: banner hidden");
    }
}
