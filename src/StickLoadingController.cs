/*
 * Waits for the Spine clip animation2 to complete on any track, then switches track 0 to the clip
 * animation, looping.
 */
using UnityEngine;
using Spine;
using Spine.Unity;
using UnityEngine.SceneManagement;

public class StickLoadingController : MonoBehaviour
{
    SkeletonAnimation skeletonAnimationHead;
    void Start()
    {
        skeletonAnimationHead = GetComponent<SkeletonAnimation>();
        skeletonAnimationHead.state.Complete += AnimationComplete;
    }
    private void AnimationComplete(Spine.TrackEntry entry)
    {
        if (entry.animation.name == "animation2")
        {
            // This replaces whatever track 0 is playing, and the looping flag keeps it repeating.
            skeletonAnimationHead.state.SetAnimation(0, "animation", true);
        }
    }
}
