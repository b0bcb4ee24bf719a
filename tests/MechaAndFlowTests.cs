using UnityEngine;
using Xunit;
using static Play;

public class MechaAndFlowTests
{
    [Fact]
    public void MechaAimsFiresSawsRetractsLaunchesMissilesAndUnleashesItsSpecial()
    {
        Load(1);
        var jijia = F("jijia").GetComponent<JijiaJiashi>();
        Animator up = F("body_up").GetComponent<Animator>();
        Put(Manager.emoZidan, jijia.transform.position);
        Enemy("jiangshi_0", new Vector3(0, 0, 6));
        Enemy("jiangshi_red", new Vector3(0, 0, -100));
        P("*100");
        Assert.Equal(93f, jijia.health);
        Assert.Equal(0.93f, jijia.healthImage.fillAmount, 3);
        EnemyMovement enemy = Enemy("jiangshi_0", new Vector3(0, 0, 12));
        P("@960,740 *5");
        Assert.True(Vector3.Angle(F("body_up").transform.forward, Vector3.forward) < 15);
        P("Mouse0 *40");
        Assert.Equal(0, jijia.paoCount);
        Assert.True(enemy.health < 10);
        Enemy("jiangshi_0", new Vector3(0, 0, 60));
        P("*180");
        Assert.Equal(1, jijia.paoCount);
        P("*180");
        Assert.Equal(2, jijia.paoCount);

        P("@960,544 Mouse1 *30");
        P("");
        Assert.Equal(0f, jijia.dianjuCore);
        Enemy("jiangshi_0", new Vector3(0, 0, 4.5f));
        P("@960,740 Mouse1 *30");
        Assert.Equal(-1.6f, jijia.chainsaw_m.floats["_Speed"]);
        Assert.True(F("Fire").activeSelf);
        Assert.Equal(0.5f, jijia.dianjuCore);
        P("");
        Assert.Equal(0f, jijia.chainsaw_m.floats["_Speed"]);

        P("Q");
        Assert.True(up.GetBool("IsShensuo"));
        P("*40");
        Assert.False(up.GetBool("IsShensuo"));
        P("E *30");
        Assert.Equal(2, Tagged("xpzidan").Length);

        jijia.dianjuCore = 99.5f;
        P("R");
        Assert.False(up.GetBool("IsDazhao"));
        jijia.dianjuCore = 100;
        P("R");
        Vector3 held = Player.transform.position;
        GameObject emo = Put(Manager.emoZidan, held + new Vector3(6, 1, 0));
        P("W *50");
        Assert.Equal(held, Player.transform.position);
        Assert.True(emo == null);
        P("W *20");
        Assert.NotEqual(held, Player.transform.position);

        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void ScoreVictoryDefeatPauseReloadAndQuit()
    {
        Load(1);
        P("Escape");
        Assert.True(UIManager.Instance.Pause.activeSelf);
        P("W *60");
        Assert.Equal((Vector3.zero, 0f), (Player.transform.position, Time.timeScale));
        P("Escape");
        Assert.False(UIManager.Instance.Pause.activeSelf);
        P("*48");
        Assert.Equal(1f, Time.timeScale);
        var jijia = F("jijia").GetComponent<JijiaJiashi>();
        P("Mouse0 *20");

        TemEnemy.Instance.Score = 2030;
        P("");
        Assert.Equal("2024", UIManager.Instance.ScoreText.text);
        Assert.True(UIManager.Instance.Victory.activeSelf);
        P("*60");
        Assert.Equal(0f, Time.timeScale);
        jijia.health = 0;
        P("");
        Assert.True(UIManager.Instance.Defeat.activeSelf);
        float reload = jijia.paoCD;
        P("*60");
        Assert.Equal((1, reload), (jijia.paoCount, jijia.paoCD));

        P("click ReGame");
        Assert.True(F("jijia") == null && F("Sun") != null);
        Assert.False(UIManager.Instance.Victory.activeSelf);
        P("click ExitGame");
        Assert.True(Application.quitRequested);
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void CamerasFollowTimeSlowsAndTheCameraShakes()
    {
        Load(0);
        P("W *30");
        Vector3 player = Player.transform.position;
        GameObject main = Camera.main.gameObject;
        Assert.Equal(player + new Vector3(0, 10, 0), main.transform.position);
        P("I *2");
        Assert.Equal(player + new Vector3(-10, 17, 0), F("Camera_2").transform.position);
        P("");
        Assert.Null(F("Camera_2"));
        P("L *30");
        Assert.InRange(Time.timeScale, 0.004f, 0.03f);
        P("*48");
        Assert.Equal(1f, Time.timeScale);
        Assert.Equal(0.02f, Time.fixedDeltaTime);
        Assert.Equal(player, F("amstl").transform.position);
        Assert.Equal(Vector3.up, F("amstl").transform.forward);
        P("Alpha8");
        Assert.Equal(new Vector3(1.05f, 1.05f, 0), F("card").transform.localScale);

        var shake = main.GetComponent<CameraShake>();
        shake.StartCoroutine(shake.Shake(0.5f, 0.3f));
        P("");
        Assert.InRange(main.transform.position.y, -0.3f, 0.3f);
        P("*40");
        Assert.Equal(player + new Vector3(0, 10, 0), main.transform.position);
        Assert.Equal(0, Engine.Exceptions);
    }
}
