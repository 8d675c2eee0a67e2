using Ads;
using UnityEngine;

/// <summary>
/// Kept across scenes: loads the rewarded video and the full-screen ad, shows them, and gives the
/// gift GiftController chose when the video pays out.
/// </summary>
public class AdsVideoController : MonoBehaviour
{
    public static RewardedVideo rewardBasedVideo;
    static FullScreenAd fullScreenAd;

    void Awake()
    {
        DontDestroyOnLoad(gameObject);
        rewardBasedVideo = new RewardedVideo();
        rewardBasedVideo.Rewarded += GiveGift;
        rewardBasedVideo.Load();
        fullScreenAd = new FullScreenAd();
        fullScreenAd.Load();
    }

    public static void ShowAds()
    {
        if (rewardBasedVideo.IsLoaded())
        {
            rewardBasedVideo.Show();
            rewardBasedVideo.Load();
        }
    }

    public static void ShowAdFull()
    {
        if (fullScreenAd.IsLoaded())
        {
            fullScreenAd.Show();
            fullScreenAd.Load();
        }
    }

    /// <summary>
    /// BonusGift 0 pays the coins the gift's label shows: 1000 per ten stages of key_stage, 8000
    /// past stage 50.
    /// </summary>
    static void GiveGift()
    {
        if (GameManager.BonusGift == 0)
        {
            int band = (GameManager.key_stage - 1) / 10;
            GameManager.TotalCoin += band < 5 ? (band + 1) * 1000 : 8000;
            SaveGameController.SaveGame();
        }
    }
}
