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

    // Shows none once ads were bought away; after one is shown the next is requested.
    public void ShowInterstitial()
    {
        if (PlayerPrefs.GetInt("ReklamAlındıMı") != 1 && interstitial != null && interstitial.IsLoaded())
        {
            interstitial.Show();
            RequestInterstitial();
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
            CreateAndLoadRewardedAd();
        }
    }

    // The watched video pays what the prompt of languageSystemForAd promises.
    void HandleUserEarnedReward()
    {
        PlayerPrefs.SetInt("Money", PlayerPrefs.GetInt("Money") + 5000);
    }
}
