using UnityEngine;
using Xunit;

public class WalkTests
{
    [Fact]
    public void WalkMovesAndTurnsThePlayer()
    {
        Engine.Clear();
        var player = new GameObject("Player");
        var players = player.AddComponent<Players>();
        Input.Set(new[] { KeyCode.W }, 0, Vector3.zero);
        for (int i = 0; i < 60; i++) Engine.Frame();
        Assert.Equal(new Vector3(0, 0, 7), player.transform.position);
        Assert.Equal(Vector3.forward, player.transform.forward);

        Input.Set(new[] { KeyCode.D }, 0, Vector3.zero);
        for (int i = 0; i < 60; i++) Engine.Frame();
        Assert.Equal(new Vector3(7, 0, 7), player.transform.position);
        Assert.Equal(Vector3.right, player.transform.forward);

        players.canMove = false;
        Engine.Frame();
        Assert.Equal(new Vector3(7, 0, 7), player.transform.position);
        Assert.Equal(0, Engine.Exceptions);
    }
}
