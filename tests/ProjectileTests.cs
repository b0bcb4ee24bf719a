using UnityEngine;
using Xunit;
using static Play;

public class ProjectileTests
{
    [Fact]
    public void BishiBarrelRpgFlamePeaAndEmozidanBehaveByTag()
    {
        Load(0);
        F("Xiangpu").GetComponent<Xiangpu>().Hp = 0;
        P("Alpha2 *61");
        P("J");
        var bishi = F("bishi(Clone)").GetComponent<Cinemachine.CinemachineImpulseSource>();
        P("*62");
        Assert.Equal(1, bishi.impulses);

        P("S *10");
        var barrel = F("youtong").GetComponent<Cinemachine.CinemachineImpulseSource>();
        P("Alpha1");
        P("J *40");
        Assert.True(barrel.gameObject == null);
        Assert.Equal(1, barrel.impulses);

        P("Alpha3 *130");
        Enemy("jiangshi_2", Player.transform.position + new Vector3(0, 0, -2));
        P("J");
        var rpg = F("rpg(Clone)").GetComponent<Cinemachine.CinemachineImpulseSource>();
        P("");
        Assert.True(rpg.gameObject == null);
        Assert.Equal(1, rpg.impulses);
        Assert.NotEmpty(Tagged("bishiboom"));
        P("*70");

        P("Alpha7 *31");
        P("J");
        GameObject pea = F("flame_wandou(Clone)");
        P("");
        Assert.True(F("Particle_flame") != null && F("Particle_wandou") == null);
        Assert.Same(pea.GetComponent<Zidan>().wandou_flame, pea.GetComponent<MeshRenderer>().materials[0]);
        EnemyMovement enemy = Enemy("jiangshi_1", pea.transform.position + new Vector3(0, 0, -1));
        int health = enemy.health;
        P("*5");
        Assert.True(pea == null && enemy.health < health);
        Assert.NotEmpty(Tagged("bishiboom"));
        // A lethal flame pea hit kills at once.
        enemy = Enemy("jiangshi_0", new Vector3(30, 0, -30));
        enemy.health = 1;
        Put(Slot("flame_gun").zidan, enemy.transform.position + Vector3.up);
        P("");
        Assert.Null(enemy.GetComponent<BoxCollider>());

        GameObject emo = Put(Manager.emoZidan, new Vector3(30, 1, -30));
        P("*170");
        Assert.True(emo != null);
        P("*20");
        Assert.True(emo == null);
        Assert.Equal(0, Engine.Exceptions);
    }
}
