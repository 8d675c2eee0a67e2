using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class GoldController : MonoBehaviour
{
    GameObject TotalGold;
    public bool isMagnet = false;
   

    public int _value;

    // Start is called before the first frame update
    void Start()
    {
        // A small random upward toss, scaled 20 to 29 times.
        GetComponent<Rigidbody2D>().AddForce(new Vector2(Random.Range(-0.5f, 0.5f), Random.Range(0.6f, 0.8f)) * Random.Range(20, 30));
        // The coin despawns after 8 s; from 5 s on it blinks every 0.5 s as a warning.
        Destroy(gameObject, 8);
        Invoke("CoinSapMat", 5);
    }

    // Update is called once per frame
    void Update()
    {
        if (isMagnet)
        {
            // One DOMove to the total counter: the script stops updating once the coin is on its
            // way, so the coin pays once.
            CoinFly();
            enabled = false;
        }
    }

    void CoinSapMat()
    {
        StartCoroutine(CoinNhapNhay());
        Invoke("CoinSapMat", 0.5f);
    }

    IEnumerator CoinNhapNhay()
    {
        GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0.6f);
        yield return new WaitForSeconds(0.2f);
        GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 1);
    }


    void CoinFly()
    {

        TotalGold = GameObject.FindGameObjectWithTag("TotalGold");
        transform.DOMove(TotalGold.transform.position, Random.Range(0.3f, 0.7f)).OnComplete(CoinMoveFinish);

    }



    /// <summary>
    /// Coins are credited only when the tween arrives, so a coin that expires first adds nothing.
    /// </summary>
    void CoinMoveFinish()
    {
        GameManager.TotalCoin += _value;
        GameManager.TotalgoldStage += _value;
        Destroy(gameObject);
    }


}
