using System.Collections.Generic;
using UnityEngine;
using Xunit;
using static Play;

public class GardenTests
{
    [Fact]
    public void DanmuShooterFacesThePlayerFiresThenStopsAfterTheSpecialShot()
    {
        Load(0);
        P("*300");
        GameObject shooter = F("DanmuShot");
        Assert.True(Vector3.Angle(shooter.transform.forward, Player.transform.position - shooter.transform.position) < 1);
        GameObject[] danmu = Tagged("danmu");
        Assert.NotEmpty(danmu);
        Assert.Equal(25f, danmu[0].GetComponent<Rigidbody>().velocity.magnitude, 3);
        P("*760");
        Assert.True(Manager.Heart.activeSelf);
        int fired = Tagged("danmu").Length;
        P("*600");
        Assert.Equal(fired, Tagged("danmu").Length);
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void TurretShootsTheNearestEnemyStopsWithNoneLeftAndFallsAtZeroHp()
    {
        Load(0);
        P("*60");
        Xiangpu turret = F("Xiangpu").GetComponent<Xiangpu>();
        Vector3 toEnemy = F("jiangshi_0").transform.position - turret.transform.position;
        Assert.True(Vector3.Angle(turret.transform.forward, toEnemy) < 10);
        Assert.NotEmpty(Tagged("xpzidan"));
        GameObject first = F("jiangshi_0");
        while (first != null)
            P("");
        P("");
        Assert.NotEqual("0", UIManager.Instance.ScoreText.text);
        Assert.True(Vector3.Angle(turret.transform.forward, F("jiangshi_red").transform.position - turret.transform.position) < 5);
        EnemyMovement red = F("jiangshi_red").GetComponent<EnemyMovement>();
        while (red.health > 0)
            P("");
        Assert.Equal(10, F("jiangshi_2").GetComponent<EnemyMovement>().health);

        // A missile passing jiangshi_2 turns back onto it, not toward jiangshi_1 ahead of it in the list.
        GameObject prefab = Slot("xiangpu_gun").zidan.GetComponent<Xiangpu>().xpzidan;
        Enemy("jiangshi_1", new Vector3(-10, 0, -30));
        EnemyMovement passed = Enemy("jiangshi_2", new Vector3(-30, 0, -30));
        var missile = Put(prefab, passed.transform.position + new Vector3(3, 1, -17)).GetComponent<Xpzidan>();
        P("*70");
        Assert.True(missile.transform.forward.x < -0.1f);
        while (missile != null)
            P("");
        Assert.Equal(5, passed.health);

        Enemy("jiangshi_1", turret.transform.position + new Vector3(0, 0, 10));
        P("");
        foreach (GameObject enemy in Tagged("jiangshi"))
            Object.Destroy(enemy);
        P("*80");
        GameObject[] fired = Tagged("xpzidan");
        P("*60");
        Assert.Subset(new HashSet<GameObject>(fired), new HashSet<GameObject>(Tagged("xpzidan")));

        Put(Manager.emoZidan, turret.transform.position);
        P("");
        Assert.Equal(7, turret.Hp);
        turret.Hp = 3;
        Put(Manager.emoZidan, turret.transform.position);
        P("*2");
        Assert.True(turret == null);
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void CornStrikeAimsFallsOnTheMarkerAndRecharges()
    {
        Load(0);
        P("A S *73");
        var yumi = F("Yumi").GetComponent<Yumi>();
        P("K");
        P("");
        Assert.True(yumi.miaoZhunOpen && F("miaozhun").GetComponent<MeshRenderer>().enabled);
        P("K");
        Assert.False(yumi.miaoZhunOpen);
        P("");
        P("K");
        P("@960,740 *2");
        Vector3 marker = Player.transform.position + new Vector3(0, 0.09f, 10);
        Assert.Equal(marker, F("miaozhun").transform.position);
        P("Mouse0 *20");
        GameObject corn = F("yumiZidan(Clone)");
        Vector3 at = corn.transform.position;
        Assert.Equal(new Vector3(marker.x, 0, marker.z), new Vector3(at.x, 0, at.z));
        Assert.InRange(at.y, 25f, 30f);
        var impulse = corn.GetComponent<Cinemachine.CinemachineImpulseSource>();
        P("*180");
        Assert.True(corn == null);
        Assert.Equal(1, impulse.impulses);
        P("K");
        Assert.False(yumi.miaoZhunOpen);
        P("*420");
        P("K");
        Assert.True(yumi.miaoZhunOpen);
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void CobCannonFiresForFiveHundredSunAtMostOnceASecond()
    {
        Load(0);
        P("W *200");
        Assert.Equal("1200", UIManager.Instance.SunNumText.text);
        P("Alpha0 *61");
        P("J *70");
        Assert.Equal("200", UIManager.Instance.SunNumText.text);
        Assert.NotNull(F("ymjnp(Clone)"));
        Assert.Contains("NoSuns", Logged("J *70"));
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void TankIsBoardedAimedFiredDrivenAndLeft()
    {
        Load(0);
        P("D S *73");
        P("K");
        Assert.True(F("YmTank") == null && F("cha") == null);
        P("@1160,540 *5");
        Assert.True(F("up").transform.forward.x > 0.9f);
        Assert.True(F("miaozhun").GetComponent<MeshRenderer>().enabled && F("VirtualCamera_yumi").GetComponent<Cinemachine.CinemachineVirtualCamera>().enabled);
        P("Mouse0 *20");
        Assert.Equal(30f, Tagged("rpg")[0].GetComponent<Rigidbody>().velocity.magnitude, 0);
        P("W *30");
        var tank = Player.transform.Find("tank_jiashi").GetComponent<TankJiashi>();
        Assert.Equal(-0.6f, tank.lvdai_m.floats["_Speed"]);
        Assert.True(tank.walk_2_vfx.activeSelf);
        P("O");
        Assert.True(F("tank_jiashi") == null && F("cha") != null && F("YmTank(Clone)") != null);
        Assert.Equal(0, Engine.Exceptions);
    }
}
