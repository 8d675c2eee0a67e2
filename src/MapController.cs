/*
 * Drives the map selection screen. On start it reveals map regions based on progress counters in
 * GameManager, shows either the easy or the hard map, and runs tutorial steps that enable one
 * button at a time and point at it with an animated hand. Button handlers store the chosen map and
 * stage in GameManager before loading the Loading scene, or switch to the shop or the menu after a
 * short delay. Update redraws the coin and health counters every frame from GameManager.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;

public class MapController : MonoBehaviour {
    public GameObject WindowsStage;
    public GameObject WindowsStageHard;
    /// <summary>
    /// Stage index read from the clicked button and copied into GameManager.stage.
    /// </summary>
    int Stage;
    /// <summary>
    /// Element i is shown once key_stage passes 10*(i+1), so five elements are needed once
    /// key_stage exceeds 50.
    /// </summary>
    public GameObject[] MapLevel;
    public GameObject[] MapLevelHard;
    public GameObject HandTutorial;
	/// <summary>
	/// The tutorial hand currently on screen; each Instantiate replaces it, and onClickMap destroys
	/// it.
	/// </summary>
	GameObject hand;
	public GameObject Endless;
	public GameObject EndlessTong;
    public tk2dTextMesh texhMeshTotalCoin;
    public tk2dTextMesh texhMeshHealth;
    public tk2dTextMesh texhMeshHealthMax;
    public GameObject Hardtext, Easytext;
    public GameObject MapHard, MapEasy;
    public GameObject switchMap;

    private void OnEnable()
    {
        // Submits the current coin total to the leaderboard every time the screen is enabled; the
        // result is ignored.
        Social.ReportScore(GameManager.TotalCoin, InappController.leaderboardID, (bool success) => { });
    }
    void Start () {
        // Resets the time scale in case the previous scene left the game paused or slowed.
        Time.timeScale = 1;
        // The thresholds are strict and add up: key_stage 25 shows MapLevel[0] and [1] but not
        // [2], and key_stage 10 reveals nothing.
        if (GameManager.key_stage > 10)
        {
            MapLevel[0].SetActive(true);
            switchMap.SetActive(true);
        }
        if (GameManager.key_stage > 20)
        {
            MapLevel[1].SetActive(true);
            EndlessTong.SetActive(true);
			// Spins Endless through a full turn every 2 seconds, forever. FastBeyond360 makes the
			// -360 target an actual rotation instead of no change.
			Endless.transform.DORotate (new Vector3 (0, 0, -360), 2, RotateMode.FastBeyond360).SetEase(Ease.Linear).SetLoops (-1);
        }
        if (GameManager.key_stage > 30)
        {
           MapLevel[2].SetActive(true);
        }
        if (GameManager.key_stage > 40)
        {
            MapLevel[3].SetActive(true);
        }
        if (GameManager.key_stage > 50)
        {
          MapLevel[4].SetActive(true);
        }
        if (GameManager.isHard == true)
        {
            MapHard.SetActive(true);
            // check reveals the hard regions; the easy regions activated above remain as they are.
            check();
            MapEasy.SetActive(false);
            Easytext.SetActive(true);
            Hardtext.SetActive(false);
        }
        else
        {
            MapHard.SetActive(false);
            MapEasy.SetActive(true);
            Hardtext.SetActive(true);
            Easytext.SetActive(false);
        }
        // Each tutorial step enables only the button the hand points at and disables the other
        // two; step 0 points at the first map.
        if (GameManager.Tutorial == 0)
        {
            GameObject.Find("btn-select-map-1").GetComponent<Collider>().enabled = true;
            GameObject.Find("btn-go-shop").GetComponent<Collider>().enabled = false;
            GameObject.Find("btn-return-menu").GetComponent<Collider>().enabled = false;
            hand = Instantiate(HandTutorial, new Vector3(2.5f, 3.5f, 0), Quaternion.Euler(0, 0, 130));
            hand.GetComponent<HandController>().Move(3.2f);
            // Step 0 sets GameManager.indexVukhi to KATANA_HACBANG; step 1 below sets it to DAO.
            GameManager.indexVukhi = (int)TYPEWP.KATANA_HACBANG;
        }
        if (GameManager.Tutorial == 1)
        {
            GameManager.indexVukhi = (int)TYPEWP.DAO;
            GameObject.Find("btn-go-shop").GetComponent<Collider>().enabled = true;
            GameObject.Find("btn-select-map-1").GetComponent<Collider>().enabled = false;
            GameObject.Find("btn-return-menu").GetComponent<Collider>().enabled = false;
            hand = Instantiate(HandTutorial, new Vector3(5, -1f, 0), Quaternion.Euler(0, 0, 130));
            hand.GetComponent<HandController>().Move(-0.7f);
            // Replaces the 5 that MenuController assigns to this entry at step 0.
            GameManager.levelUpgrade[(int)TYPEWP.KATANA_HACBANG] = -1;
        }
        if (GameManager.Tutorial == 2)
        {
            GameObject.Find("btn-select-map-1").GetComponent<Collider>().enabled = true;
            GameObject.Find("btn-go-shop").GetComponent<Collider>().enabled = false;
            GameObject.Find("btn-return-menu").GetComponent<Collider>().enabled = false;
            hand = Instantiate(HandTutorial, new Vector3(2.5f, 3.5f, 0), Quaternion.Euler(0, 0, 130));
            hand.GetComponent<HandController>().Move(3.2f);
        }
        // Step 3 shows the shop pointer only with at least 9000 coins. With fewer coins, no button
        // is disabled and no hand appears.
        if (GameManager.Tutorial == 3 && GameManager.TotalCoin >= 9000)
        {
            GameObject.Find("btn-go-shop").GetComponent<Collider>().enabled = true;
            GameObject.Find("btn-select-map-1").GetComponent<Collider>().enabled = false;
            GameObject.Find("btn-return-menu").GetComponent<Collider>().enabled = false;
            hand = Instantiate(HandTutorial, new Vector3(5, -1f, 0), Quaternion.Euler(0, 0, 130));
            hand.GetComponent<HandController>().Move(-0.7f);
        }
    }
    void Update()
    {
        // Refreshing every frame makes changes made elsewhere, such as purchase rewards, appear
        // without any notification.
        texhMeshTotalCoin.text = GameManager.TotalCoin.ToString(); 
        texhMeshHealth.text = GameManager.numberHealth.ToString();
        texhMeshHealthMax.text = GameManager.numberBigHealth.ToString();
    }
    public void onClickMap(tk2dUIItem uiitem)
    {
        // The clicked item's SelectItem index is the map number, stored in GameManager.map for the
        // stage window.
        int _index = uiitem.gameObject.GetComponent<SelectItem>().index;
        WindowsStage.SetActive(true);
        GameManager.map = _index;
        // In steps 0 and 2 the pointer moves from the map button to a stage button in the window.
        // The new hand appears 1.3 s later through Invoke, which needs the exact method name.
        if (GameManager.Tutorial == 0)
        {
            Destroy(hand);
            Invoke("HandHand", 1.3f);
        }
        if (GameManager.Tutorial == 2)
        {
            Destroy(hand);
            Invoke("HandHand1", 1.3f);
        }
    }
    public void onClickMapHard(tk2dUIItem uiitem)
    {
        int _index = uiitem.gameObject.GetComponent<SelectItem>().index;
        WindowsStageHard.SetActive(true);
        GameManager.map = _index;
    }

    void HandHand()
    {
        // HandHand and HandHand1 differ only in the hand's x position: -2.65 here, -1.26 in
        // HandHand1.
        hand = Instantiate(HandTutorial, new Vector3(-2.65f, 2.05f, 0), Quaternion.Euler(0, 0, 130));
        hand.GetComponent<HandController>().Move(1.7f);
    }
    void HandHand1()
    {
        hand = Instantiate(HandTutorial, new Vector3(-1.26f, 2.05f, 0), Quaternion.Euler(0, 0, 130));
        hand.GetComponent<HandController>().Move(1.7f);
    }

    public void onClickShop()
    {
        AudioController.Instance.SoundButtonAllGame();
        // The scene load is delayed 0.2 s after the click sound starts. Invoke finds LoadShop by
        // its name string.
        Invoke("LoadShop", .2f);
    }
    public void onClickMenu()
    {   AudioController.Instance.SoundButtonAllGame();
        
        Invoke("LoadMenu", .2f);
       
    }
    public void onClickInGame(tk2dUIItem uiitem)
    {
        AudioController.Instance.SoundButtonAllGame();
        Stage = uiitem.gameObject.GetComponent<SelectItem>().index;
        GameManager.stage = Stage;
        // LoadScene finishes loading in a later frame, so the increment below still runs: step 2
        // becomes 3 for the next visit to this screen.
        SceneManager.LoadScene("Loading");
        if (GameManager.Tutorial == 2)
        {
            GameManager.Tutorial++;
        }
            
    }
    void LoadShop()
    {
        SceneManager.LoadScene("shop");
    }
    void LoadMenu()
    {
        SceneManager.LoadScene("Menu");
    }
    /// <summary>
    /// Toggles between the easy and hard maps and stores the choice in GameManager.isHard, so Start
    /// restores it next time.
    /// </summary>
    void OnclickSwitchMap()
    {
        if (GameManager.isHard == false)
        {
            MapHard.SetActive(true);
            MapEasy.SetActive(false);
            check();
            GameManager.isHard = true;
            Easytext.SetActive(true);
            Hardtext.SetActive(false);
        }
        else
        {
            MapHard.SetActive(false);
            MapEasy.SetActive(true);
            GameManager.isHard = false;
            Hardtext.SetActive(true);
            Easytext.SetActive(false);
        }
    }
    /// <summary>
    /// Uses the same thresholds as the easy map, with key_stageHard. It only activates regions, so
    /// regions shown earlier stay visible.
    /// </summary>
    void check()
    {
        if (GameManager.key_stageHard > 10)
        {
            MapLevelHard[0].SetActive(true);
        }
        if (GameManager.key_stageHard > 20)
        {
            MapLevelHard[1].SetActive(true);
        }
        if (GameManager.key_stageHard > 30)
        {
            MapLevelHard[2].SetActive(true);
        }
        if (GameManager.key_stageHard > 40)
        {
            MapLevelHard[3].SetActive(true);
        }
        if (GameManager.key_stageHard > 50)
        {
            MapLevelHard[4].SetActive(true);
        }
    }
}
