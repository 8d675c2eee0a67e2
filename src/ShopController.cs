using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The shop screen: a buy button per in-app product, picked by the button's SelectItem.index, the
/// restore, the coin count and the way back to the map. Leaving it at tutorial step 1 or 3 moves
/// the tutorial on to the map's next step.
/// </summary>
public class ShopController : MonoBehaviour
{
    public tk2dTextMesh texhMeshTotalCoin;
    readonly string[] products =
    {
        InappController._7000gold, InappController._40000gold, InappController._90000gold,
        InappController._200000gold, InappController._450000gold, InappController._fairy
    };

    void Update()
    {
        texhMeshTotalCoin.text = GameManager.TotalCoin.ToString();
    }

    public void onClickBuy(tk2dUIItem uiitem)
    {
        InappController.Buy(products[uiitem.gameObject.GetComponent<SelectItem>().index]);
    }

    public void onClickRestore()
    {
        InappController.RestorePurchases();
    }

    public void onClickBack()
    {
        AudioController.Instance.SoundButtonAllGame();
        if (GameManager.Tutorial == 1 || GameManager.Tutorial == 3)
        {
            GameManager.Tutorial++;
            SaveGameController.SaveGame();
        }
        Invoke("LoadMap", .2f);
    }

    void LoadMap()
    {
        SceneManager.LoadScene("SelectMap");
    }
}
