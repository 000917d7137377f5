/*
 * Checks that the splash scene is still showing at 1.9 s and has switched to the menu by 2.1 s.
 */
using Xunit;

public class SplashTests : GameTest
{
    [Fact]
    public void SplashOpensTheMenuAfterTwoSeconds()
    {
        Load("Splash");
        Wait(1.9f);
        Assert.Equal("Splash", UnityEngine.Engine.sceneName);
        Wait(0.2f);
        Assert.Equal("Menu", UnityEngine.Engine.sceneName);
    }
}
