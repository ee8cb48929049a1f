using UnityEngine;
using AdNetwork;

public class NewAdsScripts : MonoBehaviour
{
    InterstitialAd interstitial;
    RewardedAd rewardedAd;

    public void RequestInterstitial()
    {
        interstitial = new InterstitialAd();
        interstitial.Load();
    }

    public void ShowInterstitial()
    {
        if (interstitial != null && interstitial.IsLoaded())
        {
            interstitial.Show();
        }
    }

    public void CreateAndLoadRewardedAd()
    {
        rewardedAd = new RewardedAd();
        rewardedAd.OnUserEarnedReward += HandleUserEarnedReward;
        rewardedAd.Load();
    }

    public void ShowRewardedAd()
    {
        if (rewardedAd != null && rewardedAd.IsLoaded())
        {
            rewardedAd.Show();
        }
    }

    // The watched video pays what the prompt of languageSystemForAd promises.
    void HandleUserEarnedReward()
    {
        PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") + 5000);
    }
}
