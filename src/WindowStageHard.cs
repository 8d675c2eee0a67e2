/*
 * Slides a hard-mode stage-select panel in and out with DOTween and shows the stage group for the
 * current map. OnEnable plays the open sequence, and its completion runs openCallback.
 * onClickReturn plays the reverse, and its completion runs closeCallback, which deactivates the
 * object and resets the panel so the next OnEnable slides in to the same place. Start marks the
 * stages unlocked by GameManager.key_stageHard, and the gift handlers toggle the gift prompt and
 * offer.
 */
using DG.Tweening;
using UnityEngine;

public class WindowStageHard : MonoBehaviour {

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
        // From() makes the panel travel from world y -6 to its current position; the scale
        // inserted at time 1 starts only after this 0.25-second slide has ended.
        mySequence.Insert(0, table_stage.transform.DOMoveY(-6f, 0.25f).From().SetEase(Ease.OutBack));
        mySequence.Insert(1, tab_center.GetComponent<tk2dSprite>().DOScaleX(1, 0.25f).SetEase(Ease.Linear));
        mySequence.OnComplete(() => { openCallback(mySequence); });
    }
	// Use this for initialization
	void Start () {

        // Each of the first key_stageHard entries gets its collider enabled and its colour overlay
        // hidden; with 3, indices 0 to 2 change and EffselectMap[2] marks the newest stage.
        for (int i = 0; i < GameManager.key_stageHard; i++)
        {
            LockStage[i].gameObject.GetComponent<Collider>().enabled = true;
            ColorStage[i].SetActive(false);
        }
        EffselectMap[GameManager.key_stageHard - 1].SetActive(true);
        GiftCode.transform.DOScale(1, 3).SetEase(Ease.OutBack);
    }

    void openCallback(Sequence sequence)
    {
        AudioController.Instance.SoundButtonAllGame();
        // Map values outside 1 to 6 show no stage group.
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
        // From() ends at whatever position the panel has, so this undoes the move to y 6 before
        // the next open.
        table_stage.transform.localPosition = new Vector3(0, 0, 0);
        sequence.Kill(false);

    }
    void OnclickGiftCode()
    {
        systemGift.SetActive(true);
    }
    void OnclickWatchVideo()
    {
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
