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
    /// BonusGift 0 pays the coins the gift's label shows for the key_stage band, as GiftController
    /// writes them.
    /// </summary>
    static void GiveGift()
    {
        if (GameManager.BonusGift == 0)
        {
            if (GameManager.key_stage <= 10)
            {
                GameManager.TotalCoin += 1000;
            }
            else if (GameManager.key_stage > 10 && GameManager.key_stage <= 20)
            {
                GameManager.TotalCoin += 2000;
            }
            else if (GameManager.key_stage > 20 && GameManager.key_stage <= 30)
            {
                GameManager.TotalCoin += 3000;
            }
            else if (GameManager.key_stage > 30 && GameManager.key_stage <= 40)
            {
                GameManager.TotalCoin += 4000;
            }
            else if (GameManager.key_stage > 40 && GameManager.key_stage <= 50)
            {
                GameManager.TotalCoin += 5000;
            }
            else
            {
                GameManager.TotalCoin += 8000;
            }
            SaveGameController.SaveGame();
        }
    }
}
