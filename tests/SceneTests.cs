/*
 * Runs each scene through ten alternating 60-step input lines, requiring that no line's output
 * contains "unknown", that the HUD changes from its first-frame text, and that no exceptions
 * occur.
 */
using UnityEngine;
using Xunit;

public class SceneTests
{
    [Theory]
    [InlineData(0)]
    [InlineData(1)]
    public void EachScenePlaysTenSecondsOfWalkingAndFiring(int scene)
    {
        Game.Load(scene);
        string before = Game.Play("");
        for (int i = 0; i < 10; i++)
            Assert.DoesNotContain("unknown", Game.Play(i % 2 == 0 ? "W J Mouse0 @1000,700 *60" : "S J *60"));
        Assert.NotEqual(before, Game.Hud());
        Assert.Equal(0, Engine.Exceptions);
    }
}
