using UnityEngine;

/// <summary>
/// Runs a stage in the Gameplay scene: clears the last stage's state, leads the in-game tutorial,
/// and shows the results when the stage is won or lost.
/// </summary>
public class GamePlayController : MonoBehaviour
{
    public SpawnEnemy spawnEnemy;
    public GameObject[] HandTutorial;
    public GameObject PanelWin, PanelLose;

    void Start()
    {
        Time.timeScale = 1;
        GameManager.isWin = false;
        GameManager.isBossDeath = false;
        GameManager.numberKill = 0;
        GameManager.TotalgoldStage = 0;
        GameManager.hesotangdame = 1;
        GameManager.AllEnemy.Clear();
        GameManager.AllBoom.Clear();
        // The tutorial starts at step 0 with the move hand; PlayerController unlocks each button
        // at its step.
        if (GameManager.Tutorial == 0)
        {
            GameManager.number_tutorial = 0;
            HandTutorial[0].SetActive(true);
            GameObject.Find("Attack").GetComponent<Collider>().enabled = false;
            GameObject.Find("Skill1").GetComponent<Collider>().enabled = false;
            GameObject.Find("Skill2").GetComponent<Collider>().enabled = false;
            GameObject.Find("Slide").GetComponent<Collider>().enabled = false;
        }
    }

    /// <summary>
    /// Clearing the newest stage unlocks the next one, in the mode played; the first win ends the
    /// in-game tutorial.
    /// </summary>
    public void Win()
    {
        if (GameManager.isHard)
        {
            if (GameManager.stage == GameManager.key_stageHard)
            {
                GameManager.key_stageHard++;
            }
        }
        else if (GameManager.stage == GameManager.key_stage)
        {
            GameManager.key_stage++;
        }
        if (GameManager.Tutorial == 0)
        {
            GameManager.Tutorial = 1;
        }
        PanelWin.SetActive(true);
    }

    public void Lose()
    {
        PanelLose.SetActive(true);
    }

    /// <summary>
    /// The end of the in-game tutorial starts the waves SpawnEnemy held back.
    /// </summary>
    public void SinhStage1()
    {
        spawnEnemy.InstanceEnemy();
    }
}
