/*
 * Covers scene 1's jijia and the game's flow: the mecha's health bar, aim, cannon count and
 * reload, chainsaw and its charge, retraction, missiles and special, then pause, victory, defeat,
 * restart and quit, and in scene 0 the follow cameras, slowed time and camera shake.
 */
using UnityEngine;
using Xunit;
using static Play;

public class MechaAndFlowTests
{
    [Fact]
    public void MechaAimsFiresSawsRetractsLaunchesMissilesAndUnleashesItsSpecial()
    {
        Load(1);
        var jijia = Find("jijia").GetComponent<JijiaJiashi>();
        Animator up = Find("body_up").GetComponent<Animator>();
        Put(Manager.emoZidan, jijia.transform.position);
        Enemy("jiangshi_0", new Vector3(0, 0, 6));
        Enemy("jiangshi_red", new Vector3(0, 0, -100));
        Run("*100");
        Assert.Equal(93f, jijia.health);
        // 93 health shows as 0.93 of the bar, so the bar is health over 100.
        Assert.Equal(0.93f, jijia.healthImage.fillAmount, 3);
        EnemyMovement enemy = Enemy("jiangshi_0", new Vector3(0, 0, 12));
        Run("@960,740 *5");
        Assert.True(Vector3.Angle(Find("body_up").transform.forward, Vector3.forward) < 15);
        Run("Mouse0 *40");
        // Forty steps of Mouse0 empty paoCount; each further 180 steps reloads one.
        Assert.Equal(0, jijia.paoCount);
        Assert.True(enemy.health < 10);
        Enemy("jiangshi_0", new Vector3(0, 0, 60));
        Run("*180");
        Assert.Equal(1, jijia.paoCount);
        Run("*180");
        Assert.Equal(2, jijia.paoCount);

        Run("@960,544 Mouse1 *30");
        Run("");
        // Mouse1 with no enemy near leaves dianjuCore at 0; with one at 4.5 units it rises to 0.5
        // while the chainsaw spins at -1.6.
        Assert.Equal(0f, jijia.dianjuCore);
        Enemy("jiangshi_0", new Vector3(0, 0, 4.5f));
        Run("@960,740 Mouse1 *30");
        Assert.Equal(-1.6f, jijia.chainsaw_m.floats["_Speed"]);
        Assert.True(Find("Fire").activeSelf);
        Assert.Equal(0.5f, jijia.dianjuCore);
        Run("");
        Assert.Equal(0f, jijia.chainsaw_m.floats["_Speed"]);

        Run("Q");
        Assert.True(up.GetBool("IsShensuo"));
        Run("*40");
        Assert.False(up.GetBool("IsShensuo"));
        Run("E *30");
        Assert.Equal(2, Tagged("xpzidan").Length);

        jijia.dianjuCore = 99.5f;
        Run("R");
        // R needs dianjuCore at 100; at 99.5, IsDazhao stays false.
        Assert.False(up.GetBool("IsDazhao"));
        jijia.dianjuCore = 100;
        Run("R");
        Vector3 held = Player.transform.position;
        GameObject emo = Put(Manager.emoZidan, held + new Vector3(6, 1, 0));
        Run("W *50");
        // The special holds the player in place through 50 steps of W and destroys the nearby
        // emoZidan; 20 steps later W moves the player again.
        Assert.Equal(held, Player.transform.position);
        Assert.True(emo == null);
        Run("W *20");
        Assert.NotEqual(held, Player.transform.position);

        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void ScoreVictoryDefeatPauseReloadAndQuit()
    {
        Load(1);
        Run("Escape");
        Assert.True(UIManager.Instance.Pause.activeSelf);
        Run("W *60");
        // While paused, W moves nothing and timeScale is 0; after Escape it takes up to 48 steps
        // to return to 1.
        Assert.Equal((Vector3.zero, 0f), (Player.transform.position, Time.timeScale));
        Run("Escape");
        Assert.False(UIManager.Instance.Pause.activeSelf);
        Run("*48");
        Assert.Equal(1f, Time.timeScale);
        var jijia = Find("jijia").GetComponent<JijiaJiashi>();
        Run("Mouse0 *20");

        TemEnemy.Instance.Score = 2030;
        Run("");
        // A score set to 2030 shows as 2024 and brings up Victory; 60 steps later time stops.
        Assert.Equal("2024", UIManager.Instance.ScoreText.text);
        Assert.True(UIManager.Instance.Victory.activeSelf);
        Run("*60");
        Assert.Equal(0f, Time.timeScale);
        jijia.health = 0;
        Run("");
        Assert.True(UIManager.Instance.Defeat.activeSelf);
        float reload = jijia.paoCD;
        Run("*60");
        // With time stopped, neither paoCount nor paoCD changes over 60 steps.
        Assert.Equal((1, reload), (jijia.paoCount, jijia.paoCD));

        Run("click ReGame");
        // ReGame leaves a scene with a Sun and no jijia; ExitGame sets Application.quitRequested.
        Assert.True(Find("jijia") == null && Find("Sun") != null);
        Assert.False(UIManager.Instance.Victory.activeSelf);
        Run("click ExitGame");
        Assert.True(Application.quitRequested);
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void CamerasFollowTimeSlowsAndTheCameraShakes()
    {
        Load(0);
        Run("W *30");
        Vector3 player = Player.transform.position;
        GameObject main = Camera.main.gameObject;
        Assert.Equal(player + new Vector3(0, 10, 0), main.transform.position);
        Run("I *2");
        Assert.Equal(player + new Vector3(-10, 17, 0), Find("Camera_2").transform.position);
        Run("");
        Assert.Null(Find("Camera_2"));
        Run("L *30");
        // L slows time to between 0.004 and 0.03; 48 steps later timeScale is 1 and fixedDeltaTime
        // 0.02, with amstl at the player facing up.
        Assert.InRange(Time.timeScale, 0.004f, 0.03f);
        Run("*48");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0.02f, Time.fixedDeltaTime);
        Assert.Equal(player, Find("amstl").transform.position);
        Assert.Equal(Vector3.up, Find("amstl").transform.forward);
        Run("Alpha8");
        Assert.Equal(new Vector3(1.05f, 1.05f, 0), Find("card").transform.localScale);

        var shake = main.GetComponent<CameraShake>();
        shake.StartCoroutine(shake.Shake(0.5f, 0.3f));
        Run("");
        // During Shake(0.5, 0.3) the camera's y lies within 0.3 of zero rather than of 10; 40
        // steps later it follows the player again.
        Assert.InRange(main.transform.position.y, -0.3f, 0.3f);
        Run("*40");
        Assert.Equal(player + new Vector3(0, 10, 0), main.transform.position);
        Assert.Equal(0, Engine.Exceptions);
    }
}
