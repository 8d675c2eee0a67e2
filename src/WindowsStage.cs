/*
 * Runs the normal-mode stage-select panel: OnEnable slides the panel up and widens tab_center,
 * then openCallback shows the stage group for GameManager.map and locks buttons during tutorial
 * states. onClickReturn hides the groups and plays the reverse, after which closeCallback
 * deactivates the object and resets the panel position for the next open. Start unlocks stages up
 * to GameManager.key_stage and shows the gift offer only when a rewarded video is ready.
 */
using DG.Tweening;
using UnityEngine;

public class WindowsStage : MonoBehaviour {
    public GameObject table_stage;
    public GameObject tab_center;
    public GameObject GiftCode;
    public GameObject[] stage;
    public GameObject[] LockStage;
    public GameObject[] ColorStage;
    public GameObject[] EffselectMap;
    public GameObject systemGift;

    void OnEnable()
    {
        Sequence mySequence = DOTween.Sequence();
        mySequence.Insert(0, table_stage.transform.DOMoveY(-6f, 0.25f).From().SetEase(Ease.OutBack));
        mySequence.Insert(1, tab_center.GetComponent<tk2dSprite>().DOScaleX(1, 0.25f).SetEase(Ease.Linear));
        mySequence.OnComplete(() => { openCallback(mySequence); });
    }
	// Use this for initialization
	void Start () {
        // In tutorial states 0 and 2, the scene object named Gift stops taking taps.
        if (GameManager.Tutorial == 2 || GameManager.Tutorial == 0)
        {
            GameObject.Find("Gift").GetComponent<Collider>().enabled = false;
        }
        // With key_stage 2, LockStage 0 and 1 get colliders and lose their colour overlay, and
        // EffselectMap[1] is shown; key_stage must be at least 1.
        for (int i = 0; i < GameManager.key_stage; i++)
        {
            LockStage[i].gameObject.GetComponent<Collider>().enabled = true;
            ColorStage[i].SetActive(false);
        }
        EffselectMap[GameManager.key_stage - 1].SetActive(true);
       // The null check runs first, so IsLoaded is only called on an existing video; without a
       // loaded ad the offer is hidden.
       if (AdsVideoController.rewardBasedVideo != null && AdsVideoController.rewardBasedVideo.IsLoaded())
        {
            GiftCode.SetActive(true);
            GiftCode.transform.DOScale(1, 3).SetEase(Ease.OutBack);
        }
        else
        {
            GiftCode.SetActive(false);
        }
        

    }

    void openCallback(Sequence sequence)
    {
        AudioController.Instance.SoundButtonAllGame();
        switch (GameManager.map)
        {
            case 1:
                stage[0].SetActive(true);
                break;
            case 2:
                stage[1].SetActive(true);
                break;
            case 3:
                stage[2].SetActive(true);
                break;
            case 4:
                stage[3].SetActive(true);
                break;
            case 5:
                stage[4].SetActive(true);
                break;
            case 6:
                stage[5].SetActive(true);
                break;
        }
        sequence.Kill(false);
        if (GameManager.Tutorial == 0)
        {
            GameObject.Find("btn-back").GetComponent<Collider>().enabled = false;
        }
        // State 2 locks both the back button and the first stage button, each found by name in the
        // scene.
        if (GameManager.Tutorial == 2)
        {
            GameObject.Find("btn-back").GetComponent<Collider>().enabled = false;
            GameObject.Find("btn-stage-1").GetComponent<Collider>().enabled = false;
        }
    }

    public void onClickReturn()
    {
        AudioController.Instance.SoundButtonAllGame();
        for (int i = 0; i < stage.Length; i++)
        {
            stage[i].SetActive(false);
        }

        Sequence mySequence = DOTween.Sequence();
        mySequence.Insert(0, tab_center.GetComponent<tk2dSprite>().DOScaleX(0.1f, 0.25f).SetEase(Ease.Linear));
        mySequence.Insert(1, table_stage.transform.DOMoveY(6, 0.25f).SetEase(Ease.InBack));
        mySequence.OnComplete(() => { closeCallback(mySequence); });
    }

    void closeCallback(Sequence sequence)
    {
        AudioController.Instance.SoundButtonAllGame();
        this.gameObject.SetActive(false);
        table_stage.transform.localPosition = new Vector3(0, 0, 0);
        sequence.Kill(false);

    }
    void OnclickGiftCode()
    {
        systemGift.SetActive(true);
    }
    void OnclickWatchVideo()
    {
        // Watching the video and declining both hide the prompt and the offer for as long as this
        // window lives, since only Start shows the offer.
        AdsVideoController.ShowAds();
        systemGift.SetActive(false);
        GiftCode.SetActive(false);
    }
    void OnclickNothank()
    {
        systemGift.SetActive(false);
        GiftCode.SetActive(false);
    }
}
