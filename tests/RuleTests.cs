/*
 * Checks rules as tables of cases: the sun totals that lift each price mask, weapons refusing to
 * fire one sun short of their price, the health each hit source takes, single-counted deaths and
 * the red enemy's score, the parry against an attack box and a danmu, and blast knockback and
 * freeze.
 */
using UnityEngine;
using Xunit;
using static Play;

public class RuleTests
{
    [Fact]
    public void MasksLiftAndWeaponsChargeAtTheirSunPrices()
    {
        Load(0);
        UIManager ui = UIManager.Instance;
        // Each row is (sun, Mask_XP, Mask_WD, Mask_SZ): WD lifts at 100, SZ at 175 and XP at 225,
        // so 99 keeps all three.
        foreach (var (sun, xp, wd, sz) in new[] { (99, true, true, true), (100, true, false, true), (175, true, false, false), (225, false, false, false) })
        {
            SunManager.Instance.SunNum = sun;
            Run("");
            Assert.Equal((xp, wd, sz), (ui.Mask_XP.activeSelf, ui.Mask_WD.activeSelf, ui.Mask_SZ.activeSelf));
        }

        SunManager.Instance.SunNum = 99;
        Run("Alpha9");
        // Alpha9 costs 100, so at 99 slot 8 is not selected.
        Assert.NotEqual(8, WeaponHolder.instance.selectWeapon);
        foreach (var (key, price) in new[] { ("Alpha5", 225), ("Alpha6", 175), ("Alpha0", 500) })
        {
            Run(key + " *70");
            SunManager.Instance.SunNum = price - 1;
            // One sun short, such as 174 for Alpha6, the press logs NoSuns and spends nothing; at
            // exactly the price it fires and leaves 0.
            Assert.Contains("NoSuns", Logged("J *70"));
            Assert.Equal(price - 1, SunManager.Instance.SunNum);
            SunManager.Instance.SunNum = price;
            Run("J *70");
            Assert.Equal(0, SunManager.Instance.SunNum);
        }

        Run("Alpha1");
        Run("D S *73");
        Run("K");
        Run("*70");
        SunManager.Instance.SunNum = 999;
        Assert.Contains("NoSuns", Logged("J"));
        SunManager.Instance.SunNum = 1000;
        Run("*70");
        Run("J");
        Assert.Equal(0, SunManager.Instance.SunNum);
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void EachTagTakesItsDamageAndAllButTheSawsTwoMore()
    {
        Load(1);
        var ani = Find("body_up").GetComponent<JijiaAni>();
        GameObject zidan = Slot("zidan_gun").zidan;
        GameObject boom = Slot("bishi_gun").zidan.GetComponent<Zidan>().boom;
        GameObject chainsaw = ani.Fire.transform.Find("chainsaw").gameObject;
        EnemyMovement enemy = Enemy("jiangshi_2", Player.transform.position + new Vector3(1.2f, 0, 0));
        enemy.health = 200;
        Run("");
        // At this spot the enemy loses 4 in one step, so health is reset to 200 before each probe.
        Assert.Equal(196, enemy.health);
        Run("*70");
        foreach (var (probe, loss) in new[] { (zidan, 5), (Manager.emoZidan, 5), (boom, 5), (ani.daodan.GetComponent<Xpzidan>().daodanBoom, 3),
            (chainsaw, 2), (ani.dazhaoVfx, 80), (ani.daodan, 5) })
        {
            enemy.health = 200;
            GameObject hit = Put(probe, enemy.transform.position + Vector3.up);
            // setDam(3) runs only where a Zidan is present; with it a zidan takes 5, its 3 plus 2,
            // while the chainsaw takes just 2.
            hit.GetComponent<Zidan>()?.setDam(3);
            Run("");
            Assert.Equal(200 - loss, enemy.health);
        }
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void DeathIsCountedOnceAndARedOneScoresTwenty()
    {
        Load(0);
        GameObject zidan = Slot("zidan_gun").zidan;
        EnemyMovement plain = Enemy("jiangshi_0", new Vector3(30, 0, -30));
        plain.health = 1;
        Put(zidan, plain.transform.position);
        Put(zidan, plain.transform.position);
        Run("");
        // Two lethal zidans in one step score 5 once and drop jiangshiCount to 3 once; a third hit
        // on the dead enemy changes nothing.
        Assert.Equal(("5", 3), (UIManager.Instance.ScoreText.text, TemEnemy.Instance.jiangshiCount));
        Put(zidan, plain.transform.position);
        Run("");
        Assert.Equal(3, TemEnemy.Instance.jiangshiCount);

        EnemyMovement red = Enemy("jiangshi_red", new Vector3(-30, 0, -30));
        red.health = 1;
        Put(zidan, red.transform.position);
        Run("");
        // A red kill adds 20, taking the score from 5 to 25, and takes one more off the count.
        Assert.Equal(("25", 2), (UIManager.Instance.ScoreText.text, TemEnemy.Instance.jiangshiCount));
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void ParryTurnsDanmuIntoEmozidanAndRecoilsLessFromAnAttackBox()
    {
        Load(0);
        GameObject danmuPrefab = Find("DanmuShot").GetComponent<DanmuShot>().danmu_1;
        GameObject danmu = Put(danmuPrefab, new Vector3(0, 1, 0));
        Run("Alpha4 *31");
        Assert.True(danmu != null);
        Assert.Equal(10f, Manager.playerHealth);

        Enemy("jiangshi_0", new Vector3(0, 0, 6));
        Run("Mouse1 *100");
        Assert.Equal(10f, Manager.playerHealth);
        // Parrying jiangshi_0's attack keeps health at 10, recoils the player between 1.1 and 1.5
        // units back and makes no emoZidan.
        Assert.InRange(Player.transform.position.z, -1.5f, -1.1f);
        Assert.Null(Find("emoZidan(Clone)"));

        Enemy("jiangshi_0", new Vector3(0, 0, 60));
        float z = Player.transform.position.z;
        danmu = UnityEngine.Object.Instantiate(danmuPrefab, new Vector3(0, 1, z + 3), Quaternion.LookRotation(-Vector3.forward));
        danmu.GetComponent<Rigidbody>().velocity = danmu.transform.forward * 15;
        Run("Mouse1 *100");
        Assert.True(danmu == null);
        Assert.True(Find("emoZidan(Clone)").GetComponent<Rigidbody>().velocity.z > 29);
        // A parried danmu becomes an emoZidan moving faster than 29 along +z and pushes the player
        // more than 4 units back.
        Assert.True(Player.transform.position.z < z - 4);
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void BishiboomAndAmstlKnockBackAndDaodanBoomFreezesForThreeSeconds()
    {
        Load(0);
        Find("Xiangpu").GetComponent<Xiangpu>().Hp = 0;
        EnemyMovement enemy = Enemy("jiangshi_0", new Vector3(30, 0, -30));
        enemy.health = 100;
        Put(Slot("bishi_gun").zidan.GetComponent<Zidan>().boom, enemy.transform.position + Vector3.right);
        Run("*90");
        // The bishi boom, placed 1 unit right of the enemy at x = 30, must drive it below x = 21
        // within 90 steps.
        Assert.True(enemy.transform.position.x < 21);

        Enemy("jiangshi_0", Player.transform.position + new Vector3(1.2f, 0, 0));
        Run("*70");
        // Placed 1.2 units right of the player, the enemy must be past x = 40 after 70 steps.
        Assert.True(enemy.transform.position.x > 40);

        GameObject freeze = Slot("xiangpu_gun").zidan.GetComponent<Xiangpu>().xpzidan.GetComponent<Xpzidan>().daodanBoom;
        Vector3 pinned = enemy.transform.position;
        Put(freeze, pinned);
        Run("*170");
        // The daodanBoom pins the enemy with jiangshi_butter shown for 170 steps; by 190 it moves
        // again.
        Assert.Equal(pinned, enemy.transform.position);
        Assert.True(enemy.transform.Find("jiangshi_butter").gameObject.activeSelf);
        Run("*20");
        Assert.NotEqual(pinned, enemy.transform.position);

        // Once the freeze is over, the enemy stops within reach of the player again.
        Enemy("jiangshi_0", Player.transform.position + new Vector3(4, 0, 0));
        Run("*30");
        Assert.InRange(Vector3.Distance(enemy.transform.position, Player.transform.position), 3.9f, 4.1f);
        Assert.Equal(0, Engine.Exceptions);
    }
}
