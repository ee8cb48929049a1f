// Stand-in for the mobile ad network that NewAdsScripts calls, an ad service that is not rebuilt:
// an ad loads at once, shows by printing that it was shown, and is then used up; a rewarded video
// reports its reward when shown.
using System;
using UnityEngine;

namespace AdNetwork
{
    public class InterstitialAd
    {
        bool loaded;

        public void Load()
        {
            loaded = true;
        }

        public bool IsLoaded()
        {
            return loaded;
        }

        public virtual void Show()
        {
            if (!loaded) return;
            loaded = false;
            Debug.Log("Ad shown: " + GetType().Name);
        }
    }

    public class RewardedAd : InterstitialAd
    {
        public event Action OnUserEarnedReward;

        public override void Show()
        {
            var shown = IsLoaded();
            base.Show();
            if (shown) OnUserEarnedReward?.Invoke();
        }
    }
}
