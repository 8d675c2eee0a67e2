using DG.Tweening;
using UnityEngine;

public class HandMoveTut : MonoBehaviour
{
    

    public bool isRight;
    public Transform posMove;

    // Start is called before the first frame update
    void Start()
    {
        // Both branches are the same: an endless restart slide to posMove's x every 0.8 s.
        if (!isRight)
        {
            transform.DOMoveX(posMove.position.x, 0.8f).SetLoops(-1, LoopType.Restart);
        }
        else
        {
            transform.DOMoveX(posMove.position.x, 0.8f).SetLoops(-1, LoopType.Restart);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
