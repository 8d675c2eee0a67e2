/*
 * On start, shows the kill count and the stage's gold from GameManager, then saves. The two click
 * handlers load SelectMap or Gameplay.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SystemLose : MonoBehaviour
{
    public tk2dTextMesh texhMeshCoin;
    public tk2dTextMesh textMeshKill;

    void Start()
    {
        textMeshKill.text = GameManager.numberKill.ToString();
        texhMeshCoin.text = GameManager.TotalgoldStage.ToString();
        SaveGameController.SaveGame();
    }

    void OnclickMap()
    {
        SceneManager.LoadScene("SelectMap");
    }

    void OnclickReplay()
    {
        SceneManager.LoadScene("Gameplay");
    }
}
