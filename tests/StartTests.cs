using UnityEngine;
using Xunit;

public class StartTests : Play
{
    [Fact]
    public void SplashLoadsTheMenuAfterTwoSeconds()
    {
        // The scene is checked on each side of the two-second mark, at 1.9 and 2.1 seconds.
        Start();
        Game.Wait(1.9f);
        Assert.Equal("Splash", Engine.SceneName);
        Game.Wait(0.2f);
        Assert.Equal("Menu", Engine.SceneName);
    }
}
