/*
 * Checks that weapon 5's start effect and the cloud trail left while walking draw on the Effect
 * sorting layer at orders 1 and 2, and that the trail is gone 0.2 s after walking stops.
 */
using UnityEngine;
using Xunit;

public class EffectsTests : Play
{
    [Fact]
    public void ParticleAndTrailEffectsTakeTheirSortingLayerAndOrder()
    {
        StartPlayed(weapon: 5);
        ToStage(1, 1);
        ParticleRenderer start = Find<ParticleRenderer>("Start effect");
        Assert.Equal(("Effect", 1), (start.sortingLayerName, start.sortingOrder));
        Game.Press("Right");
        Game.Wait(0.2f);
        TrailRenderer trail = Find<TrailRenderer>("Cloud trail");
        Assert.Equal(("Effect", 2), (trail.sortingLayerName, trail.sortingOrder));
        Game.Release("Right");
        Game.Wait(0.2f);
        Assert.Null(GameObject.Find("Cloud trail"));
    }
}
