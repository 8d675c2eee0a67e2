/*
 * Bobs a hand with endless linear yoyo tweens on unscaled time, so a change to Time.timeScale does
 * not stop it.
 */
using DG.Tweening;
using UnityEngine;

public class HandController : MonoBehaviour
{
    public int type;
    void OnEnable()
    {
        if (type == 1)
        {
            transform.DOMoveY(transform.position.y - 0.3f, 0.5f).SetLoops(-1, LoopType.Yoyo).SetUpdate(true).SetEase(Ease.Linear);
        }
    }

    public void Move(float posY)
    {
        transform.DOMoveY(posY, 0.5f).SetLoops(-1, LoopType.Yoyo).SetUpdate(true).SetEase(Ease.Linear);
    }
}
