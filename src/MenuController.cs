/*
 * Runs the title menu. Start signs in the local social user, restores the sound and music toggles
 * from GameManager, and animates the logo, the cloud and the tap-to-play prompt, enabling the
 * start button only after that intro ends. The settings button slides three buttons out and back.
 * The toggles write GameManager.key_sound and key_music (1 on, 0 off) and mute the background
 * music through the AudioController found by the tag "Audio".
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class MenuController : MonoBehaviour
{

    /// <summary>
    /// Counts settings clicks; an even count means the buttons are collapsed, so the next click
    /// opens them.
    /// </summary>
    int status;
    public GameObject Logo, Cloud, StartGame, TaptoPlay;
    public GameObject btnSound, btnMusic, btnRank;
    public GameObject[] sound_music;
    private GameObject AudioC;
    const string LEADERBOARD_ID_Score = "LEADERBOARD_SCORE_ID";
    const string LEADERBOARD_ID_Gold = "LEADERBOARD_GOLD_ID";
    static bool IsInitialized = false;

    void OnEnable()
    {
        // Found in OnEnable, which runs before Start uses it. Without an object tagged "Audio",
        // this stays null and the music lines in Start fail.
        AudioC = GameObject.FindGameObjectWithTag("Audio");
    }
    void Start()
    {
        Social.localUser.Authenticate((bool success) => { });

        // sound_music holds four icons: 0 and 1 for sound on and off, 2 and 3 for music on and
        // off. Exactly one of each pair is active.
        if (GameManager.key_sound == 1)
        {
            sound_music[0].SetActive(true);
            sound_music[1].SetActive(false);
        }
        else
        {
            sound_music[0].SetActive(false);
            sound_music[1].SetActive(true);
        }
        if (GameManager.key_music == 1)
        {
            sound_music[2].SetActive(true);
            sound_music[3].SetActive(false);
            AudioC.GetComponent<AudioController>().MusicBackground.mute = false;
        }
        else
        {
            sound_music[2].SetActive(false);
            sound_music[3].SetActive(true);
            AudioC.GetComponent<AudioController>().MusicBackground.mute = true;
        }

        TaptoPlay.transform.DOScale(1.3f, 1).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);
        Logo.transform.DOScale(1.2f, 2);
        Logo.transform.DOMove(new Vector3(2.6f, 1.9f, 0), 1.5f).SetEase(Ease.OutQuint);
        // The intro chain runs MoveCloud after 1.5 s, when the logo move ends, then
        // EnableStartGame 1 s later. The start collider turns on about 2.5 s after Start.
        Invoke("MoveCloud", 1.5f);
        // At tutorial step 0 the KATANA_HACBANG upgrade level is set to 5; at step 1 the GUN level
        // is set to -1.
        if (GameManager.Tutorial == 0)
        {
            GameManager.levelUpgrade[(int)TYPEWP.KATANA_HACBANG] = 5;
        }
        if (GameManager.Tutorial == 1)
        {
            GameManager.levelUpgrade[(int)TYPEWP.GUN] = -1;
        }
    }
    void OnclickStart()
    {
        AudioController.Instance.SoundButtonAllGame();
        Invoke("ReadyStartGame", .2f);
    }
    private bool ShouldUniRateOpenRatePage()
    {
        return true;
    }
    void MoveCloud()
    {
        AudioController.Instance.SoundKatanaStartGame();
        Cloud.transform.DOMoveX(1.95f, .25f).SetEase(Ease.OutCirc);
        Invoke("EnableStartGame", 1);
    }
    void EnableStartGame()
    {
        StartGame.GetComponent<Collider>().enabled = true;
    }
    void ReadyStartGame()
    {
        SceneManager.LoadScene("SelectMap");
    }

    void OnclickSetting()
    {
        // With status 0 the buttons open to -0.9, -1.8 and -2.7, spaced 0.9 apart; with status 1
        // they return to 0.
        if (status % 2 == 0)
        {
            btnMusic.transform.DOLocalMoveY(-0.9f, 0.25f).SetEase(Ease.Linear);
            btnSound.transform.DOLocalMoveY(-1.8f, 0.25f).SetEase(Ease.Linear);
            btnRank.transform.DOLocalMoveY(-2.7f, 0.25f).SetEase(Ease.Linear);
        }
        else
        {
            btnMusic.transform.DOLocalMoveY(0, .25f).SetEase(Ease.Linear);
            btnSound.transform.DOLocalMoveY(0, .25f).SetEase(Ease.Linear);
            btnRank.transform.DOLocalMoveY(0, .25f).SetEase(Ease.Linear);
        }
        status++;
    }
    /// <summary>
    /// Runs while sound is on and turns it off: hides icon 0, shows icon 1 and stores 0.
    /// OnclickSoundOff does the reverse.
    /// </summary>
    void OnclickSoundOn()
    {
        AudioController.Instance.SoundButtonAllGame();
        sound_music[0].SetActive(false);
        sound_music[1].SetActive(true);
        GameManager.key_sound = 0;
    }
    void OnclickSoundOff()
    {
        AudioController.Instance.SoundButtonAllGame();
        sound_music[0].SetActive(true);
        sound_music[1].SetActive(false);
        GameManager.key_sound = 1;
    }
    void OnclickMusicOn()
    {
        AudioController.Instance.SoundButtonAllGame();
        sound_music[2].SetActive(false);
        sound_music[3].SetActive(true);
        GameManager.key_music = 0;
        // Mutes at once; key_music keeps the choice for the next Start.
        AudioC.GetComponent<AudioController>().MusicBackground.mute = true;
    }
    void OnclickMusicOff()
    {
        AudioController.Instance.SoundButtonAllGame();
        sound_music[2].SetActive(true);
        sound_music[3].SetActive(false);
        GameManager.key_music = 1;
        AudioC.GetComponent<AudioController>().MusicBackground.mute = false;
    }
    void OnclickRank()
    {
        AudioController.Instance.SoundButtonAllGame();
    }

    void OnclickRate()
    {
        AudioController.Instance.SoundButtonAllGame();
        UniRate.Instance.RateIfNetworkAvailable();
        // The rate flag is set to 1 right after the request, whether or not a rating page opened.
        GameManager.rate = 1;
    }

    void OnclickFacebook()
    {
        float timeOld = Time.timeSinceLevelLoad;
        Application.OpenURL("fb://page/000000000000000");
        if (Time.timeSinceLevelLoad - timeOld <= 1)
        {
            Application.OpenURL("https://www.facebook.com/MirorexGames/");
        }
    }
}
