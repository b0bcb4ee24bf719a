/*
 * Checks walking and suns in scene 0: movement, turning and the rotateSpeed and canMove switches,
 * and suns taken by an enemy or an emoZidan, collected by walking, then rising and expiring.
 */
using UnityEngine;
using Xunit;
using static Play;

public class WalkAndSunTests
{
    [Fact]
    public void WalkMovesAndTurnsThePlayer()
    {
        Load(0);
        var players = Player.GetComponent<Players>();
        Run("W *60");
        Assert.Equal(new Vector3(0, 0, 7), Player.transform.position);
        Assert.Equal(Vector3.forward, Player.transform.forward);
        Run("D *60");
        Assert.Equal(new Vector3(7, 0, 7), Player.transform.position);
        Assert.Equal(Vector3.right, Player.transform.forward);
        Run("A");
        Vector3 facing = Player.transform.forward;
        Assert.Equal(0f, facing.y, 3);
        players.rotateSpeed = 0;
        Run("S *30");
        // A bare A moved x by 7/60, one step of the 7 units covered in 60; with rotateSpeed 0 the
        // facing holds and S *30 covers 3.5.
        Assert.Equal(new Vector3(7 - 7f / 60, 0, 3.5f), Player.transform.position);
        Assert.Equal(facing, Player.transform.forward);
        players.canMove = false;
        Run("A *30");
        Assert.Equal(new Vector3(7 - 7f / 60, 0, 3.5f), Player.transform.position);
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void SunFallsIsCollectedOrRemovedAndExpires()
    {
        Load(0);
        Run("*30");
        GameObject first = Find("Sun");
        Assert.InRange(first.transform.position.y, 0.8f, 1f);
        Enemy("jiangshi_0", first.transform.position + new Vector3(-0.5f, 0, 0));
        Run("");
        Assert.True(first == null);
        Enemy("jiangshi_0", new Vector3(20, 0, 40));
        GameObject second = Find("Sun");
        Put(Manager.emoZidan, second.transform.position + new Vector3(-0.2f, 0, 0));
        Run("");
        Assert.True(second == null);
        // Neither removal adds sun; walking into the third sun adds 50, and 10 steps later it is
        // above y = 5.
        Assert.Equal(0, SunManager.Instance.SunNum);

        GameObject third = Find("Sun");
        Run("W *20");
        Assert.Equal("50", UIManager.Instance.SunNumText.text);
        Run("*10");
        Assert.True(third.transform.position.y > 5);

        Run("*480");
        // After 480 more steps no Sun is left.
        Assert.Null(Find("Sun"));
        Assert.Equal(0, Engine.Exceptions);
    }
}
