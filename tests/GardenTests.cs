/*
 * Checks scene 0's fixed shooters and player abilities: DanmuShot aiming at the player and falling
 * silent after its special shot, Xiangpu picking the nearest target, homing, idling and dying, the
 * Yumi marker's aim, drop and recharge, the 500-sun cob cannon, and boarding, firing, driving and
 * leaving the tank.
 */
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
        Run("*300");
        GameObject shooter = Find("DanmuShot");
        // After 300 steps DanmuShot must point within 1 degree of the player, and its danmu must
        // fly at 25.
        Assert.True(Vector3.Angle(shooter.transform.forward, Player.transform.position - shooter.transform.position) < 1);
        GameObject[] danmu = Tagged("danmu");
        Assert.NotEmpty(danmu);
        Assert.Equal(25f, danmu[0].GetComponent<Rigidbody>().velocity.magnitude, 3);
        Run("*760");
        Assert.True(Manager.Heart.activeSelf);
        // Once Heart is active, the tagged danmu count must be the same 600 steps later.
        int fired = Tagged("danmu").Length;
        Run("*600");
        Assert.Equal(fired, Tagged("danmu").Length);
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void TurretShootsTheNearestEnemyStopsWithNoneLeftAndFallsAtZeroHp()
    {
        Load(0);
        Run("*60");
        Xiangpu turret = Find("Xiangpu").GetComponent<Xiangpu>();
        Vector3 toEnemy = Find("jiangshi_0").transform.position - turret.transform.position;
        Assert.True(Vector3.Angle(turret.transform.forward, toEnemy) < 10);
        Assert.NotEmpty(Tagged("xpzidan"));
        GameObject first = Find("jiangshi_0");
        while (first != null)
            Run("");
        Run("");
        Assert.NotEqual("0", UIManager.Instance.ScoreText.text);
        Assert.True(Vector3.Angle(turret.transform.forward, Find("jiangshi_red").transform.position - turret.transform.position) < 5);
        EnemyMovement red = Find("jiangshi_red").GetComponent<EnemyMovement>();
        while (red.health > 0)
            Run("");
        // While jiangshi_red is the target, jiangshi_2 must keep its health of 10.
        Assert.Equal(10, Find("jiangshi_2").GetComponent<EnemyMovement>().health);

        // A missile passing jiangshi_2 turns back onto it, not toward jiangshi_1 ahead of it in the list.
        GameObject prefab = Slot("xiangpu_gun").zidan.GetComponent<Xiangpu>().xpzidan;
        Enemy("jiangshi_1", new Vector3(-10, 0, -30));
        EnemyMovement passed = Enemy("jiangshi_2", new Vector3(-30, 0, -30));
        // The missile starts at x = -27, 17 units past jiangshi_2; turning toward negative x heads
        // back to it at x = -30, whereas jiangshi_1 at x = -10 would need positive x. Its hit
        // takes 10 to 5.
        var missile = Put(prefab, passed.transform.position + new Vector3(3, 1, -17)).GetComponent<Xpzidan>();
        Run("*70");
        Assert.True(missile.transform.forward.x < -0.1f);
        while (missile != null)
            Run("");
        Assert.Equal(5, passed.health);

        Enemy("jiangshi_1", turret.transform.position + new Vector3(0, 0, 10));
        Run("");
        foreach (GameObject enemy in Tagged("jiangshi"))
            Object.Destroy(enemy);
        Run("*80");
        GameObject[] fired = Tagged("xpzidan");
        Run("*60");
        // Assert.Subset takes the superset first, so every missile tagged now must be one seen 60
        // steps earlier: with every jiangshi destroyed, the turret adds none.
        Assert.Subset(new HashSet<GameObject>(fired), new HashSet<GameObject>(Tagged("xpzidan")));

        Put(Manager.emoZidan, turret.transform.position);
        Run("");
        // One emoZidan hit leaves Hp at 7; from 3, a further hit destroys the turret within two
        // steps.
        Assert.Equal(7, turret.Hp);
        turret.Hp = 3;
        Put(Manager.emoZidan, turret.transform.position);
        Run("*2");
        Assert.True(turret == null);
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void CornStrikeAimsFallsOnTheMarkerAndRecharges()
    {
        Load(0);
        Run("A S *73");
        var yumi = Find("Yumi").GetComponent<Yumi>();
        Run("K");
        Run("");
        // K takes one more step to show the miaozhun marker; a second K closes it.
        Assert.True(yumi.miaoZhunOpen && Find("miaozhun").GetComponent<MeshRenderer>().enabled);
        Run("K");
        Assert.False(yumi.miaoZhunOpen);
        Run("");
        Run("K");
        Run("@960,740 *2");
        Vector3 marker = Player.transform.position + new Vector3(0, 0.09f, 10);
        // Cursor 960,740 puts the marker 10 units ahead of the player at height 0.09.
        Assert.Equal(marker, Find("miaozhun").transform.position);
        Run("Mouse0 *20");
        GameObject corn = Find("yumiZidan(Clone)");
        Vector3 at = corn.transform.position;
        // The yumiZidan falls from 25 to 30 units straight above the marker, and within 180 steps
        // it is destroyed after one impulse.
        Assert.Equal(new Vector3(marker.x, 0, marker.z), new Vector3(at.x, 0, at.z));
        Assert.InRange(at.y, 25f, 30f);
        var impulse = corn.GetComponent<Cinemachine.CinemachineImpulseSource>();
        Run("*180");
        Assert.True(corn == null);
        Assert.Equal(1, impulse.impulses);
        // Right after the strike K cannot reopen aiming; it can after 420 more steps.
        Run("K");
        Assert.False(yumi.miaoZhunOpen);
        Run("*420");
        Run("K");
        Assert.True(yumi.miaoZhunOpen);
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void CobCannonFiresForFiveHundredSunAtMostOnceASecond()
    {
        Load(0);
        Run("W *200");
        Assert.Equal("1200", UIManager.Instance.SunNumText.text);
        Run("Alpha0 *61");
        Run("J *70");
        // 1200 less two 500-sun shots over the 70 held steps leaves 200, which is under the price,
        // so the next press logs NoSuns.
        Assert.Equal("200", UIManager.Instance.SunNumText.text);
        Assert.NotNull(Find("ymjnp(Clone)"));
        Assert.Contains("NoSuns", Logged("J *70"));
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void TankIsBoardedAimedFiredDrivenAndLeft()
    {
        Load(0);
        Run("D S *73");
        Run("K");
        Assert.True(Find("YmTank") == null && Find("cha") == null);
        Run("@1160,540 *5");
        Assert.True(Find("up").transform.forward.x > 0.9f);
        Assert.True(Find("miaozhun").GetComponent<MeshRenderer>().enabled && Find("VirtualCamera_yumi").GetComponent<Cinemachine.CinemachineVirtualCamera>().enabled);
        Run("Mouse0 *20");
        Assert.Equal(30f, Tagged("rpg")[0].GetComponent<Rigidbody>().velocity.magnitude, 0);
        Run("W *30");
        var tank = Player.transform.Find("tank_jiashi").GetComponent<TankJiashi>();
        // Driving sets lvdai_m's _Speed to -0.6 and shows walk_2_vfx; O leaves the tank, bringing
        // back cha and a YmTank clone.
        Assert.Equal(-0.6f, tank.lvdai_m.floats["_Speed"]);
        Assert.True(tank.walk_2_vfx.activeSelf);
        Run("O");
        Assert.True(Find("tank_jiashi") == null && Find("cha") != null && Find("YmTank(Clone)") != null);
        Assert.Equal(0, Engine.Exceptions);
    }
}
