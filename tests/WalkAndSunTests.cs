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
        P("W *60");
        Assert.Equal(new Vector3(0, 0, 7), Player.transform.position);
        Assert.Equal(Vector3.forward, Player.transform.forward);
        P("D *60");
        Assert.Equal(new Vector3(7, 0, 7), Player.transform.position);
        Assert.Equal(Vector3.right, Player.transform.forward);
        P("A");
        Vector3 facing = Player.transform.forward;
        Assert.Equal(0f, facing.y, 3);
        players.rotateSpeed = 0;
        P("S *30");
        Assert.Equal(new Vector3(7 - 7f / 60, 0, 3.5f), Player.transform.position);
        Assert.Equal(facing, Player.transform.forward);
        players.canMove = false;
        P("A *30");
        Assert.Equal(new Vector3(7 - 7f / 60, 0, 3.5f), Player.transform.position);
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void SunFallsIsCollectedOrRemovedAndExpires()
    {
        Load(0);
        P("*30");
        GameObject first = F("Sun");
        Assert.InRange(first.transform.position.y, 0.8f, 1f);
        Enemy("jiangshi_0", first.transform.position + new Vector3(-0.5f, 0, 0));
        P("");
        Assert.True(first == null);
        Enemy("jiangshi_0", new Vector3(20, 0, 40));
        GameObject second = F("Sun");
        Put(Manager.emoZidan, second.transform.position + new Vector3(-0.2f, 0, 0));
        P("");
        Assert.True(second == null);
        Assert.Equal(0, SunManager.Instance.SunNum);

        GameObject third = F("Sun");
        P("W *20");
        Assert.Equal("50", UIManager.Instance.SunNumText.text);
        P("*10");
        Assert.True(third.transform.position.y > 5);

        P("*480");
        Assert.Null(F("Sun"));
        Assert.Equal(0, Engine.Exceptions);
    }
}
