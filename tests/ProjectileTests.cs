/*
 * Runs one scene-0 sequence through bishi, the youtong barrel, the rpg, the flame pea and a stray
 * emoZidan, checking that each explosive fires one camera impulse and is destroyed, that hits
 * leave bishiboom or damage, and how long an emoZidan lasts.
 */
using UnityEngine;
using Xunit;
using static Play;

public class ProjectileTests
{
    [Fact]
    public void BishiBarrelRpgFlamePeaAndEmozidanBehaveByTag()
    {
        Load(0);
        Find("Xiangpu").GetComponent<Xiangpu>().Hp = 0;
        Run("Alpha2 *61");
        Run("J");
        var bishi = Find("bishi(Clone)").GetComponent<Cinemachine.CinemachineImpulseSource>();
        Run("*62");
        Assert.Equal(1, bishi.impulses);

        Run("S *10");
        var barrel = Find("youtong").GetComponent<Cinemachine.CinemachineImpulseSource>();
        Run("Alpha1");
        Run("J *40");
        Assert.True(barrel.gameObject == null);
        Assert.Equal(1, barrel.impulses);

        Run("Alpha3 *130");
        // Placed two units behind the player, jiangshi_2 is hit by the rpg on the next step.
        Enemy("jiangshi_2", Player.transform.position + new Vector3(0, 0, -2));
        Run("J");
        var rpg = Find("rpg(Clone)").GetComponent<Cinemachine.CinemachineImpulseSource>();
        Run("");
        Assert.True(rpg.gameObject == null);
        Assert.Equal(1, rpg.impulses);
        Assert.NotEmpty(Tagged("bishiboom"));
        Run("*70");

        Run("Alpha7 *31");
        Run("J");
        GameObject pea = Find("flame_wandou(Clone)");
        Run("");
        Assert.True(Find("Particle_flame") != null && Find("Particle_wandou") == null);
        // The flame pea shows Particle_flame only and wears wandou_flame as its first material.
        Assert.Same(pea.GetComponent<Zidan>().wandou_flame, pea.GetComponent<MeshRenderer>().materials[0]);
        EnemyMovement enemy = Enemy("jiangshi_1", pea.transform.position + new Vector3(0, 0, -1));
        int health = enemy.health;
        Run("*5");
        Assert.True(pea == null && enemy.health < health);
        Assert.NotEmpty(Tagged("bishiboom"));
        // A lethal flame pea hit kills at once.
        enemy = Enemy("jiangshi_0", new Vector3(30, 0, -30));
        enemy.health = 1;
        Put(Slot("flame_gun").zidan, enemy.transform.position + Vector3.up);
        Run("");
        Assert.Null(enemy.GetComponent<BoxCollider>());

        GameObject emo = Put(Manager.emoZidan, new Vector3(30, 1, -30));
        Run("*170");
        // An untouched emoZidan lasts past 170 steps and is gone by 190.
        Assert.True(emo != null);
        Run("*20");
        Assert.True(emo == null);
        Assert.Equal(0, Engine.Exceptions);
    }
}
