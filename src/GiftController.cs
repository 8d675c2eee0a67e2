/*
 * Shows one of two gift kinds at random when the object starts. The coin gift shows bonus[0], sets
 * GameManager.BonusGift to 0 and writes a coin amount to texhMeshcoin. The other kind sets
 * BonusGift to 1 and turns on one of bonus[1] to bonus[4]. In both cases GameManager.key_stage
 * picks the tier.
 */
using UnityEngine;

public class GiftController : MonoBehaviour
{
    public GameObject[] bonus;
    public tk2dTextMesh texhMeshcoin;
    int randomMau;


    // Start is called before the first frame update
    void Start()
    {
        // The integer overload of Random.Range leaves out its max, so randomMau is 0 or 1 with
        // even odds.
        randomMau = Random.Range(0, 2);
        if (randomMau < 1)
        {
            bonus[0].SetActive(true);
            GameManager.BonusGift = 0;
            // Bands of ten stages, for example key_stage 25 shows "3000"; anything above 50 shows
            // "8000".
            if (GameManager.key_stage <= 10)
            {
                texhMeshcoin.text = "1000";
                // The text change shows on screen only after Commit rebuilds the tk2d mesh.
                texhMeshcoin.Commit();

            }
            else if (GameManager.key_stage > 10 && GameManager.key_stage <= 20)
            {
                texhMeshcoin.text = "2000";
                texhMeshcoin.Commit();
            }
            else if (GameManager.key_stage > 20 && GameManager.key_stage <= 30)
            {
                texhMeshcoin.text = "3000";
                texhMeshcoin.Commit();
            }
            else if (GameManager.key_stage > 30 && GameManager.key_stage <= 40)
            {
                texhMeshcoin.text = "4000";
                texhMeshcoin.Commit();
            }
            else if (GameManager.key_stage > 40 && GameManager.key_stage <= 50)
            {
                texhMeshcoin.text = "5000";
                texhMeshcoin.Commit();
            }
            else
            {
                texhMeshcoin.text = "8000";
                texhMeshcoin.Commit();
            }



        }
        else
        {
            GameManager.BonusGift = 1;
            // Bands are up to 20, 21 to 30, 31 to 54, and above 54, which uses bonus[4].
            if (GameManager.key_stage <= 20)
            {
                bonus[1].SetActive(true);
            }
            else if (GameManager.key_stage > 20 && GameManager.key_stage <= 30)
            {
                bonus[2].SetActive(true);
            }
            else if (GameManager.key_stage > 30 && GameManager.key_stage <= 54)
            {
                bonus[3].SetActive(true);
            }
            else
            {
                bonus[4].SetActive(true);
            }

        }

    }


}
