/*
 * Plays scene 0 to check the dao's swing and parry, enemies chasing, attacking, shooting and
 * dying, and how hits, hats and the hat shield change player health. Each test loads the scene
 * afresh, drives it with input lines, reads component state and ends with Engine.Exceptions at
 * zero.
 */
using UnityEngine;
using Xunit;
using static Play;

public class CombatTests
{
    static GameObject EmoAt(Vector3 at, Vector3 heading)
    {
        GameObject emo = UnityEngine.Object.Instantiate(Manager.emoZidan, at, Quaternion.LookRotation(heading));
        // Velocity is heading × 15, so 15 for a unit heading; the parry check expects the returned
        // one at 30.
        emo.GetComponent<Rigidbody>().velocity = heading * 15;
        return emo;
    }

    [Fact]
    public void BladeSwingsAndParriesAnEmozidan()
    {
        Load(0);
        Run("Alpha4 *31");
        Assert.True(WeaponHolder.instance.dao.activeSelf);
        Run("J");
        Assert.True(WeaponHolder.instance.animator.GetBool("IsAttacking"));
        Run("");
        Assert.False(WeaponHolder.instance.animator.GetBool("IsAttacking"));

        // Sent from 3 units ahead straight at the player; the parry must destroy it with health
        // still 10 and push the player back behind the origin.
        GameObject incoming = EmoAt(new Vector3(0, 1, 3), -Vector3.forward);
        Run("Mouse1 *15");
        Assert.True(incoming == null);
        Assert.Equal(10f, Manager.playerHealth);
        Assert.Equal(1, Player.GetComponent<AudioSource>().plays);
        Assert.True(Player.transform.forward.z > 0.99f && Player.transform.position.z < 0);
        // The incoming clone is already destroyed, so this name finds the one sent back.
        GameObject back = Find("emoZidan(Clone)");
        Assert.Equal(30f, back.GetComponent<Rigidbody>().velocity.z, 3);
        Assert.True(Manager.IsZhen_2() || Manager.IsZhen_3());
        Run("Mouse1 *40");
        Assert.True(Manager.IsZhen_1());
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void EnemiesChaseAttackShootAndDieOnce()
    {
        Load(0);
        // Xiangpu at zero Hp plays no part; one enemy starts 6 ahead, the other near the crop.
        Find("Xiangpu").GetComponent<Xiangpu>().Hp = 0;
        EnemyMovement plain = Enemy("jiangshi_0", new Vector3(0, 0, 6));
        EnemyMovement nearCrop = Enemy("jiangshi_1", new Vector3(-12, 0, 13));
        Run("*100");
        Assert.InRange(Vector3.Distance(plain.transform.position, Player.transform.position), 4.5f, 5f);
        Assert.InRange(Vector3.Distance(nearCrop.transform.position, Find("crop").transform.position), 4.5f, 5f);
        // From 10 at load, each landed attack takes 2: 8 after these 100 steps, 6 after 60 more.
        Assert.Equal(8f, Manager.playerHealth);
        Run("*60");
        Assert.Equal(6f, Manager.playerHealth);

        Enemy("jiangshi_red", new Vector3(-15, 0, 0));
        Run("*130");
        Assert.NotEmpty(Tagged("emozidan"));

        plain.health = 1;
        Run("J *20");
        Assert.Equal("5", UIManager.Instance.ScoreText.text);
        Assert.Equal(3, TemEnemy.Instance.jiangshiCount);
        // The BoxCollider goes at once but the object lingers for up to 60 steps, during which
        // player health must not drop.
        Assert.Null(plain.GetComponent<BoxCollider>());
        Assert.True(plain != null);
        float health = Manager.playerHealth;
        Run("*60");
        Assert.True(plain == null);
        Assert.Equal(health, Manager.playerHealth);

        // The nearest crop is chased, not the last one listed, and the player once none is left.
        GameObject torchwood = Put(Slot("huojushuzhuang_gun").zidan, new Vector3(-12, 0, 20));
        Run("*60");
        Assert.True(Vector3.Distance(nearCrop.transform.position, Find("crop").transform.position) < 5);
        // With the crop and the placed zidan gone only the player is left, so nearCrop must close
        // on it by more than 1 unit.
        UnityEngine.Object.Destroy(Find("crop"));
        UnityEngine.Object.Destroy(torchwood);
        float away = Vector3.Distance(nearCrop.transform.position, Player.transform.position);
        Run("*60");
        Assert.True(Vector3.Distance(nearCrop.transform.position, Player.transform.position) < away - 1);
        Assert.Equal(0, Engine.Exceptions);
    }

    [Fact]
    public void HitsHurtThePlayerUnlessAHatIsSpent()
    {
        Load(0);
        Enemy("jiangshi_0", new Vector3(0, 0, 6));
        Run("*100");
        // 0.8 is the bar for 8 of the 10 health.
        Assert.Equal(0.8f, Manager.Bar.fillAmount, 3);
        Enemy("jiangshi_0", new Vector3(0, 0, 60));
        Put(Manager.emoZidan, Player.transform.position);
        Run("");
        // With the enemy moved off, one emoZidan hit takes health from 8 to 5.
        Assert.Equal(5f, Manager.playerHealth);

        GameObject hat = Find("jiangshi_0").GetComponent<EnemyMovement>().Hat;
        Put(hat, new Vector3(5, 0, 5));
        Run("*2");
        Put(hat, new Vector3(5, 0, 5));
        Run("*2");
        // Two pickups raise HatNum to 2 while Manager.hats holds one entry.
        Assert.Equal((2, 1), (WeaponHolder.instance.HatNum, Manager.hats.Count));

        GameObject boom = Slot("bishi_gun").zidan.GetComponent<Zidan>().boom;
        Put(boom, Player.transform.position);
        Run("");
        // The blast spends a hat instead of health and spawns Hathudun(Clone), which is gone 40
        // steps later.
        Assert.Equal((1, 0, 5f), (WeaponHolder.instance.HatNum, Manager.hats.Count, Manager.playerHealth));
        GameObject shield = Find("Hathudun(Clone)");
        Run("*40");
        Assert.True(shield == null);
        Put(boom, Player.transform.position);
        Run("*20");
        Put(boom, Player.transform.position);
        Run("");
        // Between them the last two blasts empty HatNum and take health from 5 to -5; it is not
        // held at zero.
        Assert.Equal((0, -5f), (WeaponHolder.instance.HatNum, Manager.playerHealth));

        Put(Find("DanmuShot").GetComponent<DanmuShot>().Ntdanmu, Player.transform.position);
        Run("");
        Assert.True(Manager.Heart.activeSelf);
        Assert.Equal(0, Engine.Exceptions);
    }
}
