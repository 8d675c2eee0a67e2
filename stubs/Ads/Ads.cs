// Stand-in for the ads SDK behind AdsVideoController: no ad network is reached. The rewarded video
// loads when asked and pays out when shown; the full-screen ad loads and shows. Each logs what it does.
using System;
using UnityEngine;

namespace Ads
{
    public class RewardedVideo
    {
        bool loaded;
        public event Action Rewarded;
        public void Load() { loaded = true; Debug.Log("Ads: rewarded video loaded"); }
        public bool IsLoaded() => loaded;
        public void Show()
        {
            loaded = false;
            Debug.Log("Ads: rewarded video shown");
            Rewarded?.Invoke();
        }
    }

    public class FullScreenAd
    {
        bool loaded;
        public void Load() { loaded = true; Debug.Log("Ads: full-screen ad loaded"); }
        public bool IsLoaded() => loaded;
        public void Show() { loaded = false; Debug.Log("Ads: full-screen ad shown"); }
    }
}
