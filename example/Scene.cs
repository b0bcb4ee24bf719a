/*
 * Builds scenes 0 and 1 in code when SceneManager asks for them. Build first makes an inactive
 * "Prefabs" root: Prefab parents templates to it, and those templates go into script fields for
 * later copying. Everything else is placed live in the scene. Obj and Box make objects and
 * colliders. Wire sets non-public serialized fields by reflection. The order of creation is kept
 * on purpose where scripts' frame order matters, as the inline notes say. The static prefabs field
 * is reset by each Build, so Prefab is only valid inside Build's calls.
 */
using System.Collections.Generic;
using System.Reflection;
using Cinemachine;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Stands for the designer's Unity scenes: builds, in code, the objects, components and wired
/// fields that the scripts look up, and the animation events of their clips. Nothing for looks.
/// </summary>
public static class Scene
{
    /// <summary>
    /// Parent of every template. It is set at the start of each Build, before any Prefab call.
    /// </summary>
    static Transform prefabs;

    public static void Register()
    {
        SceneManager.Register(0, () => Build(false));
        SceneManager.Register(1, () => Build(true));
    }

    // Scene 0 is the garden; scene 1 the mecha level, with the player inside the mecha.
    static void Build(bool mechaLevel)
    {
        var root = new GameObject("Prefabs");
        // Inactive, so the templates under it stay inactive in the hierarchy until something
        // copies them.
        root.SetActive(false);
        prefabs = root.transform;

        var ground = Obj("Ground", null, Vector3.zero);
        Box(ground, new Vector3(400, 0.2f, 400));

        // The Yumi station runs before the player's TankJiashi, so that the tank's marker and camera
        // hold while it is driven.
        if (!mechaLevel)
            Yumi(new Vector3(-6, 0, -6));
        GameObject player = Player(out Players players, out WeaponHolder holder);
        if (mechaLevel)
            holder.selectWeapon = 10;

        // Tagged MainCamera so Camera.main, which filters on that tag, an enabled camera and an
        // active object, picks this one and not Camera_2.
        var mainCamera = Obj("Main Camera", null, new Vector3(0, 10, 0), "MainCamera");
        mainCamera.AddComponent<Camera>();
        mainCamera.AddComponent<CameraForward>().players = player;
        mainCamera.AddComponent<CameraShake>();
        var camera2 = Obj("Camera_2", null, Vector3.zero, "PVZmenu");
        camera2.AddComponent<Camera>();
        camera2.AddComponent<CameraForward>().players = player;
        // Camera_2 starts off and is handed to TimeManager below.
        camera2.SetActive(false);
        Obj("miaozhun", null, new Vector3(0, 0.09f, 5)).AddComponent<MeshRenderer>().enabled = false;
        Obj("VirtualCamera_yumi", null, Vector3.zero).AddComponent<CinemachineVirtualCamera>().enabled = false;

        Obj("SunManager", null, Vector3.zero).AddComponent<SunManager>();
        var enemies = new List<Vector3> { new Vector3(20, 0, 40), new Vector3(-20, 0, 40), new Vector3(0, 0, 60) };
        var managers = Obj("EnemyManagers", null, Vector3.zero).AddComponent<TemEnemy>();
        managers.jiangshi = new List<GameObject>();
        // 4 in all: the three positions in enemies plus jiangshi_red, made further down.
        managers.jiangshiCount = enemies.Count + 1;

        // Made before the UI, so that UIManager's hold of the time scale comes last in the frame.
        var timeManager = Obj("TimeManager", null, Vector3.zero).AddComponent<TimeManager>();
        timeManager.Camera_2 = camera2;
        player.GetComponent<PlaerManager>().timeManager = timeManager;
        // Built before UI, because UI wires the mecha's cooldown and health images.
        JijiaJiashi jijia = Mecha(players, holder, mechaLevel);
        UI(jijia);

        // The object Amustl keeps on the player is the amstl shield: zombies that touch it are knocked back.
        var amstl = Obj("amstl", null, Vector3.zero, "amstl");
        // Follows the player's transform.
        amstl.AddComponent<Amustl>().trans = player.transform;
        amstl.AddComponent<ShadowCtr>();
        amstl.AddComponent<LineRenderer>();
        Box(amstl, new Vector3(2, 2, 2));

        for (int i = 0; i < enemies.Count; i++)
            Enemy("jiangshi_" + i, enemies[i], false);
        Enemy("jiangshi_red", new Vector3(40, 0, 40), true);
        Danmu(new Vector3(-40, 0, 10));
        // The mecha level stops here, with no suns, crop, turret, tank pickup or barrel.
        if (mechaLevel)
            return;

        // Eight rows of three suns abreast, 1200 sun for walking through them.
        for (int i = 1; i <= 8; i++)
            for (int x = -1; x <= 1; x++)
            {
                // Three columns at x -0.7, 0 and 0.7 and eight rows at z 2 to 16, all starting 4
                // units up.
                var sun = Obj("Sun", null, new Vector3(0.7f * x, 4, 2 * i));
                sun.AddComponent<Sun>();
                sun.AddComponent<Rigidbody>();
                Box(sun, Vector3.one);
            }
        Box(Obj("crop", null, new Vector3(-12, 0, 6), "zaowu"), Vector3.one);
        Turret(null, new Vector3(12, 0, 20), Xpzidan(false));
        // transform.Find reaches tank_jiashi although it was made inactive.
        var tank = player.transform.Find("tank_jiashi").GetComponent<TankJiashi>();
        // The tank keeps a template pickup under prefabs. A second, live pickup sits at the same
        // spot, and both are wired to the same tank.
        tank.ymTank = YmTank(prefabs, new Vector3(6, 0, -6), tank);
        YmTank(null, new Vector3(6, 0, -6), tank);
        // Youtong returns a template under prefabs. Unparenting makes it live, and its position is
        // then set in world space.
        var barrel = Youtong();
        barrel.transform.parent = null;
        barrel.transform.position = new Vector3(0, 0, -10);
    }

    /// <summary>
    /// Builds the player with its parry clip events, health bar, hat and vfx templates, the
    /// inactive tank it can drive and the weapon holder. It returns Players and WeaponHolder for
    /// the mecha.
    /// </summary>
    static GameObject Player(out Players players, out WeaponHolder holder)
    {
        var player = Obj("Player", null, Vector3.zero, "Player");
        player.AddComponent<Rigidbody>();
        Box(player, new Vector3(1, 2, 1));
        player.AddComponent<AudioSource>();
        var animator = player.AddComponent<Animator>();
        // Halfway through the IsZhen_2 and IsZhen_3 clips, SetRandomNum is sent to the player.
        animator.AddEvent("IsZhen_2", 0.5f, g => g.SendMessage("SetRandomNum"));
        animator.AddEvent("IsZhen_3", 0.5f, g => g.SendMessage("SetRandomNum"));
        players = player.AddComponent<Players>();
        var playerAnimator = player.AddComponent<PlayerAnimator>();
        var manager = player.AddComponent<PlaerManager>();

        var cha = Obj("cha_tpos", player.transform, Vector3.zero);
        Obj("cha", cha.transform, Vector3.zero);
        Obj("joint1", cha.transform, Vector3.zero);
        var bar = Obj("Xuetiao", Obj("Canvas", cha.transform, new Vector3(0, 2, 0)).transform, Vector3.zero);
        manager.Bar = bar.AddComponent<Image>();
        manager.HatPos = Obj("HatPos", player.transform, new Vector3(0, 2.5f, 0)).transform;
        manager.HathudunTrans = Obj("HathudunTrans", player.transform, new Vector3(0, 1, 0)).transform;
        manager.Hat = Prefab("hat_model", "Untagged");
        manager.Hathudun = Prefab("Hathudun", "Untagged");
        manager.Hathudun.AddComponent<hatdes>();
        // "" is the entry clip, so each copy of Hathudun sends DestroyHat 0.5 s after its first
        // animator tick.
        manager.Hathudun.AddComponent<Animator>().AddEvent("", 0.5f, g => g.SendMessage("DestroyHat"));
        manager.gedangEfx = Vfx();
        manager.emoZidan = EmoZidan();
        manager.Heart = Obj("Heart", player.transform, new Vector3(0, 3, 0));
        manager.Heart.SetActive(false);
        manager.HeartBoom = Vfx();
        manager.hats = new List<GameObject>();
        // Set after the other fields, so health starts at whatever maxHealth holds.
        manager.playerHealth = manager.maxHealth;

        var tank = Obj("tank_jiashi", player.transform, Vector3.zero, "tank");
        var tankJiashi = tank.AddComponent<TankJiashi>();
        var tankAnimator = tank.AddComponent<Animator>();
        // One attack clip fires Shot at 0.2 s and SetAttack at 0.5 s. The walk clip fires Walkvfx.
        tankAnimator.AddEvent("IsAttacking", 0.2f, g => g.SendMessage("Shot"));
        tankAnimator.AddEvent("IsAttacking", 0.5f, g => g.SendMessage("SetAttack"));
        tankAnimator.AddEvent("IsWalking", 0.5f, g => g.SendMessage("Walkvfx"));
        var up = Obj("up", tank.transform, new Vector3(0, 1, 0));
        tankJiashi.zidanTrans = Obj("shellPoint", up.transform, new Vector3(0, 0.5f, 2.5f)).transform;
        tankJiashi.walk_2_vfx = Obj("walk_2_vfx", tank.transform, Vector3.zero);
        tankJiashi.walk_vfxTrans = Obj("walkPoint", tank.transform, new Vector3(0, 0, -3)).transform;
        tankJiashi.lvdai_m = new Material();
        tankJiashi.tankZidan = Rpg();
        tankJiashi.walk_1_vfx = Vfx();
        tankJiashi.fire_vfx = Vfx();
        Wire(tankJiashi, "players", players);
        // The tank also carries a YmjnpCreator, which uses the tank's own animator.
        Ymjnp(tank, tankAnimator);
        tank.SetActive(false);

        var holderObject = Obj("WeaponHolder", player.transform, Vector3.zero);
        holder = holderObject.AddComponent<WeaponHolder>();
        holder.animator = holderObject.AddComponent<Animator>();
        holder.jiange = 0.5f;
        // PlayerAnimator reads players, weaponHolder and plaerManager on every Update, so these
        // are wired before the first frame.
        Wire(holder, "playerAnimator", playerAnimator);
        Wire(playerAnimator, "players", players);
        Wire(playerAnimator, "weaponHolder", holder);
        Wire(playerAnimator, "plaerManager", manager);
        Wire(manager, "playerAnimator", playerAnimator);
        Weapons(holder);
        return player;
    }

    // The weapon slots, in order: the README lists them.
    static void Weapons(WeaponHolder holder)
    {
        // Made in this order, the holder's children are zidan_gun, bishi_gun, rpg_gun, dao,
        // xiangpu_gun, huojushuzhuang_gun, flame_gun, fangzhi_gun, wd, ymjnp_creator and
        // jijia_slot, which is index 10.
        Transform h = holder.transform;
        Gun(h, "zidan_gun", "Untagged", Bullet("zidan", "zidan"), 0.2f, 3);
        // desTime overrides Gun's default of 2.
        Gun(h, "bishi_gun", "Untagged", Bishi("bishi"), 1f, 1).desTime = 1f;
        Gun(h, "rpg_gun", "Untagged", Rpg(), 1f, 1).desTime = 3f;
        holder.dao = Obj("dao", h, new Vector3(0, 1, 3), "dao");
        Box(holder.dao, new Vector3(3, 2, 3));
        // This gun's zidan is a whole turret template under prefabs, armed with missiles.
        Gun(h, "xiangpu_gun", "xiangpu", Turret(prefabs, Vector3.zero, Xpzidan(true)), 0.5f, 1);
        var torchwood = Prefab("huojushuzhuang", "zaowu");
        Box(torchwood, Vector3.one);
        Gun(h, "huojushuzhuang_gun", "huojushuzhuang", torchwood, 0.5f, 1);
        Gun(h, "flame_gun", "Untagged", FlamePea(), 0.5f, 1);
        Gun(h, "fangzhi_gun", "fangzhi", Youtong(), 0.5f, 1);
        var pair = Obj("wd", h, Vector3.zero);
        // wdss and jqss share the "wd" parent. The holder keeps their GameObjects, not their Gun
        // scripts.
        holder.wdss = Gun(pair.transform, "wdss", "wandousheshou", Bullet("wandou", "wandou"), 0.5f, 1).gameObject;
        // WdAni is the same Animator that Gun added. Its attack clip sends SetAttack at 0.3 s.
        var wdAni = holder.wdss.GetComponent<Gun>().WdAni = holder.wdss.GetComponent<Animator>();
        wdAni.AddEvent("attack", 0.3f, g => g.SendMessage("SetAttack"));
        Gun jqss = Gun(pair.transform, "jqss", "jqss", Bullet("zidan", "zidan"), 0.1f, 2);
        jqss.jiqiang = Obj("jiqiang", jqss.transform, new Vector3(0, 1, 1));
        holder.jqss = jqss.gameObject;
        var creator = Obj("ymjnp_creator", h, Vector3.zero);
        Ymjnp(creator, creator.AddComponent<Animator>());
        Obj("jijia_slot", h, Vector3.zero);
    }

    /// <summary>
    /// Every gun starts with speed 10, pianyi 5, Dam 2, jitui 1 and desTime 2. Callers override
    /// only what differs.
    /// </summary>
    static Gun Gun(Transform holder, string name, string tag, GameObject zidan, float jiange, int count)
    {
        var gun = Obj(name, holder, Vector3.zero, tag).AddComponent<Gun>();
        gun.animator = gun.gameObject.AddComponent<Animator>();
        gun.zidan = zidan;
        gun.zidanPos = Obj("zidanPos", gun.transform, new Vector3(0, 1, 2)).transform;
        gun.jiange = jiange;
        gun.zidanCount = count;
        gun.speed = 10;
        gun.pianyi = 5;
        gun.Dam = 2;
        gun.jitui = 1;
        gun.desTime = 2;
        return gun;
    }

    static void Ymjnp(GameObject go, Animator animator)
    {
        var creator = go.AddComponent<YmjnpCreator>();
        creator.animator = animator;
        creator.ymjnp = Prefab("ymjnp", "Untagged");
        creator.ymPos = go.transform;
    }

    /// <summary>
    /// active is true only for scene 1. In scene 0, the mecha waits inactive.
    /// </summary>
    static JijiaJiashi Mecha(Players players, WeaponHolder holder, bool active)
    {
        var mecha = Obj("jijia", null, Vector3.zero);
        var jijia = mecha.AddComponent<JijiaJiashi>();
        mecha.AddComponent<Rigidbody>();
        Box(mecha, new Vector3(2, 3, 2));
        Wire(jijia, "weaponHolder", holder);
        Wire(jijia, "players", players);
        jijia.chainsaw_m = new Material();
        jijia.isattackVfx = Vfx();
        jijia.walk_1_vfx = Vfx();
        jijia.walk_vfxTrans = mecha.transform;

        var up = Obj("body_up", mecha.transform, Vector3.zero);
        var down = Obj("body_down", mecha.transform, Vector3.zero);
        down.AddComponent<Animator>();
        var upAnimator = up.AddComponent<Animator>();
        var ani = up.AddComponent<JijiaAni>();
        Wire(ani, "jijiaJiashi", jijia);
        ani.animator_body_up = upAnimator;
        ani.animator_body_down = down.GetComponent<Animator>();
        // The chained assignment gives JijiaAni and JijiaJiashi the same zidanTrans.
        ani.zidanTrans = jijia.zidanTrans = Obj("zidanTrans", up.transform, new Vector3(0, 1, 2)).transform;
        ani.shensuoTrans = ani.dazhaoOpenVfxTrans = up.transform;
        ani.daodanTrans_l = Obj("daodan_l", up.transform, new Vector3(-1, 3, 0)).transform;
        ani.daodanTrans_r = Obj("daodan_r", up.transform, new Vector3(1, 3, 0)).transform;
        ani.jijiaZidan = Rpg();
        ani.daodan = Xpzidan(true);
        // A single vfx template serves shensuo, dazhaoOpenVfx and fire_vfx.
        ani.shensuo = ani.dazhaoOpenVfx = ani.fire_vfx = Vfx();
        ani.dazhaoVfx = Prefab("dazhaoVfx", "dianjuR");
        // The special attack's sphere reaches 8 units.
        ani.dazhaoVfx.AddComponent<SphereCollider>().radius = 8;
        ani.Fire = Obj("Fire", up.transform, Vector3.zero);
        var chainsaw = Obj("chainsaw", ani.Fire.transform, new Vector3(0, 1, 3), "dianju");
        Box(chainsaw, new Vector3(3, 2, 3));
        Wire(chainsaw.AddComponent<DianjuScore>(), "jijiaJiashi", jijia);
        upAnimator.AddEvent("IsHuojianpao", 0.2f, g => g.SendMessage("Shot"));
        upAnimator.AddEvent("IsHuojianpao", 0.4f, g => g.SendMessage("SetHjpFalse"));
        upAnimator.AddEvent("IsDianju", 0.3f, g => g.SendMessage("SetDianjuTrue"));
        upAnimator.AddEvent("IsShensuo", 0.2f, g => g.SendMessage("ShenSuo"));
        upAnimator.AddEvent("IsShensuo", 0.5f, g => g.SendMessage("SetShensuoFalse"));
        upAnimator.AddEvent("IsDaodan", 0.3f, g => g.SendMessage("Daodan"));
        upAnimator.AddEvent("IsDaodan", 0.6f, g => g.SendMessage("SetDaodanFalse"));
        upAnimator.AddEvent("IsDazhao", 0.3f, g => g.SendMessage("DazhaoOpenVfx"));
        upAnimator.AddEvent("IsDazhao", 0.6f, g => g.SendMessage("DazhaoVfx"));
        upAnimator.AddEvent("IsDazhao", 1f, g => g.SendMessage("SetDazhaoFalse"));
        // JijiaJiashi sits on the mecha root, while this animator sits on body_up, so Walkvfx is
        // sent to the parent.
        upAnimator.AddEvent("IsWalking", 0.5f, g => g.transform.parent.gameObject.SendMessage("Walkvfx"));
        mecha.SetActive(active);
        return jijia;
    }

    // Overlay-canvas objects sit at screen-pixel positions, far from the play area.
    static void UI(JijiaJiashi jijia)
    {
        // The UI root sits at the screen centre (960, 540). CardMenu lands at (200, 1000), and its
        // texts lie 100 either side of it.
        var ui = Obj("UI", null, new Vector3(960, 540, 0));
        var cardMenu = Obj("CardMenu", ui.transform, new Vector3(-760, 460, 0));
        Obj("SunNumText", cardMenu.transform, new Vector3(-100, 0, 0)).AddComponent<Text>();
        Obj("ScoreText", cardMenu.transform, new Vector3(100, 0, 0)).AddComponent<Text>().text = "0";
        var manager = ui.AddComponent<UIManager>();
        manager.Mask_XP = Obj("Mask_XP", cardMenu.transform, new Vector3(200, 0, 0));
        manager.Mask_WD = Obj("Mask_WD", cardMenu.transform, new Vector3(300, 0, 0));
        manager.Mask_SZ = Obj("Mask_SZ", cardMenu.transform, new Vector3(400, 0, 0));
        manager.Victory = Panel("Victory", ui);
        manager.Defeat = Panel("Defeat", ui);
        manager.Pause = Panel("Pause", ui);
        Wire(manager, "jijiaJiashi", jijia);
        Obj("ReGame", ui.transform, new Vector3(0, -100, 0));
        Obj("ExitGame", ui.transform, new Vector3(0, -200, 0));
        Obj("card", cardMenu.transform, new Vector3(500, 0, 0)).AddComponent<UICard>();

        jijia.daodanCDImage = Obj("daodanCD", ui.transform, new Vector3(700, -400, 0)).AddComponent<Image>();
        jijia.paoCDImage = Obj("paoCD", ui.transform, new Vector3(750, -400, 0)).AddComponent<Image>();
        jijia.dianjuCDimage = Obj("dianjuCD", ui.transform, new Vector3(800, -400, 0)).AddComponent<Image>();
        jijia.healthImage = Obj("jijiaHealth", ui.transform, new Vector3(850, -400, 0)).AddComponent<Image>();
        jijia.count_0 = Obj("count_0", ui.transform, new Vector3(700, -450, 0));
        // The three count objects share one position.
        jijia.count_1 = Obj("count_1", ui.transform, new Vector3(700, -450, 0));
        jijia.count_2 = Obj("count_2", ui.transform, new Vector3(700, -450, 0));
    }

    static GameObject Panel(string name, GameObject ui)
    {
        // The local offset cancels ui's position, so each panel's world position is (960, 540, 0)
        // wherever ui is. Panels start hidden, and Hud lists the ones shown.
        var panel = Obj(name, ui.transform, new Vector3(960, 540, 0) - ui.transform.position);
        panel.SetActive(false);
        return panel;
    }

    /// <summary>
    /// Enemies get 10 health, or 15 as red. A red enemy attacks by sending EmoAttack at 0.1 s. The
    /// others switch the attackbox on at 0.5 s and off at 1 s, and also off as soon as Died starts.
    /// </summary>
    static void Enemy(string name, Vector3 pos, bool red)
    {
        var enemy = Obj(name, null, pos, "jiangshi");
        var move = enemy.AddComponent<EnemyMovement>();
        move.nav = enemy.AddComponent<NavMeshAgent>();
        var animator = enemy.AddComponent<Animator>();
        Box(enemy, new Vector3(1, 2, 1));
        enemy.AddComponent<Rigidbody>();
        Obj("jiangshi_butter", enemy.transform, new Vector3(0, 2, 0));
        move.health = 10;
        move.isRed = red;
        move.redHealth = 15;
        move.jiange = 1;
        move.emojiange = 2;
        move.speed = 15;
        move.emoZidan = EmoZidan();
        move.emoZidanPos = Obj("emoZidanPos", enemy.transform, new Vector3(0, 1, 1.2f)).transform;
        var attackbox = Obj("attackbox", enemy.transform, new Vector3(0, 1, 2.5f), "attackbox");
        Box(attackbox, new Vector3(5, 2, 5));
        attackbox.SetActive(false);
        move.attackBoxTrans = attackbox.transform;
        move.Hat = Prefab("hat", "hat");
        move.Hat.AddComponent<Hat>();
        Box(move.Hat, Vector3.one);
        // A single vfx template serves three fields.
        move.vfx_daoren = move.vfx_amstl = move.jinguButter = Vfx();
        if (red)
        {
            animator.AddEvent("IsAttacking", 0.1f, g => g.SendMessage("EmoAttack"));
        }
        else
        {
            animator.AddEvent("IsAttacking", 0.5f, g => g.transform.Find("attackbox").gameObject.SetActive(true));
            animator.AddEvent("IsAttacking", 1f, g => g.transform.Find("attackbox").gameObject.SetActive(false));
            animator.AddEvent("Died", 0f, g => g.transform.Find("attackbox").gameObject.SetActive(false));
        }
        animator.AddEvent("IsAttacked", 0.3f, g => g.SendMessage("SetAttacked"));
        // At 1 s into Died, DesSelF is sent.
        animator.AddEvent("Died", 1f, g => g.SendMessage("DesSelF"));
    }

    /// <summary>
    /// Tags "danmu" and "nantongdanmu" get no Zidan from Bullet.
    /// </summary>
    static void Danmu(Vector3 pos)
    {
        var shooter = Obj("DanmuShot", null, pos).AddComponent<DanmuShot>();
        shooter.danmu_1 = Bullet("danmu_1", "danmu");
        shooter.danmu_2 = Bullet("danmu_2", "danmu");
        shooter.danmu_3 = Bullet("danmu_3", "danmu");
        shooter.danmu_4 = Bullet("danmu_4", "danmu");
        shooter.danmu_5 = Bullet("danmu_5", "danmu");
        shooter.danmu_6 = Bullet("danmu_6", "danmu");
        shooter.Ntdanmu = Bullet("Ntdanmu", "nantongdanmu");
    }

    /// <summary>
    /// With a null parent the turret is live. With prefabs as parent it is a template.
    /// </summary>
    static GameObject Turret(Transform parent, Vector3 pos, GameObject xpzidan)
    {
        var turret = Obj("Xiangpu", parent, pos, "zaowu");
        var animator = turret.AddComponent<Animator>();
        animator.AddEvent("attack", 0.5f, g => g.SendMessage("Shot"));
        animator.AddEvent("attack", 0.6f, g => g.SendMessage("setAttack"));
        var xiangpu = turret.AddComponent<Xiangpu>();
        xiangpu.xpzidan = xpzidan;
        xiangpu.zidanPos = Obj("zidanPos", turret.transform, new Vector3(0, 1, 1.5f)).transform;
        turret.AddComponent<Rigidbody>();
        Box(turret, Vector3.one);
        return turret;
    }

    static void Yumi(Vector3 pos)
    {
        var station = Obj("Yumi", null, pos);
        // The station's box is a trigger, so it reports overlaps instead of blocking.
        Box(station, new Vector3(4, 2, 4)).isTrigger = true;
        var yumi = station.AddComponent<Yumi>();
        yumi.animator = station.AddComponent<Animator>();
        yumi.animator.AddEvent("Attack", 0.3f, g => g.SendMessage("Shot"));
        yumi.animator.AddEvent("Attack", 0.5f, g => g.SendMessage("SetAttack"));
        yumi.aniYumi = Obj("aniYumi", station.transform, Vector3.zero);
        yumi.aniYumi.AddComponent<SkinnedMeshRenderer>();
        yumi.yumiZidan = Prefab("yumiZidan", "Untagged");
        yumi.yumiZidan.AddComponent<YumiZidan>().YumiBoom = Vfx();
        yumi.yumiZidan.AddComponent<CinemachineImpulseSource>();
        yumi.yumiZidan.AddComponent<Rigidbody>();
        yumi.yumiZidan.AddComponent<SphereCollider>().radius = 1;
    }

    static GameObject YmTank(Transform parent, Vector3 pos, TankJiashi tank)
    {
        var pickup = Obj("YmTank", parent, pos);
        // A trigger box, as for the Yumi station.
        Box(pickup, new Vector3(3, 2, 3)).isTrigger = true;
        Wire(pickup.AddComponent<YmTank>(), "tankJiashi", tank);
        return pickup;
    }

    /// <summary>
    /// Each bullet gets a 0.2 radius sphere. Only tags "zidan" and "wandou" get a Zidan.
    /// </summary>
    static GameObject Bullet(string name, string tag)
    {
        var bullet = Prefab(name, tag);
        bullet.AddComponent<Rigidbody>();
        bullet.AddComponent<SphereCollider>().radius = 0.2f;
        if (tag == "zidan" || tag == "wandou")
            bullet.AddComponent<Zidan>();
        return bullet;
    }

    static GameObject Bishi(string tag)
    {
        var bishi = Bullet(tag, tag);
        // Reuses the Zidan that Bullet added for "wandou" and adds one for other tags. The blast
        // template does 5 damage in a 2.5 radius for 0.2 s.
        var zidan = bishi.GetComponent<Zidan>() ?? bishi.AddComponent<Zidan>();
        zidan.boom = Prefab("bishiboom", "bishiboom");
        zidan.boom.AddComponent<SphereCollider>().radius = 2.5f;
        var boom = zidan.boom.AddComponent<Zidan>();
        boom.Dam = 5;
        boom.desTime = 0.2f;
        bishi.AddComponent<CinemachineImpulseSource>();
        return bishi;
    }

    static GameObject Rpg()
    {
        var rpg = Bishi("rpg");
        // The shell itself lasts 3 instead of the Zidan default.
        rpg.GetComponent<Zidan>().desTime = 3;
        return rpg;
    }

    static GameObject Youtong()
    {
        var youtong = Bishi("youtong");
        // Widens the barrel from the bullet's 0.2 radius to 1.
        youtong.GetComponent<SphereCollider>().radius = 1;
        return youtong;
    }

    static GameObject FlamePea()
    {
        // Tag "wandou" means Bullet already added the Zidan that is set to flame here. The flame
        // particle starts hidden.
        var pea = Bishi("wandou");
        pea.name = "flame_wandou";
        var zidan = pea.GetComponent<Zidan>();
        zidan.isFlame = true;
        zidan.wandou_flame = new Material();
        zidan.miaobian_falme = new Material();
        pea.AddComponent<MeshRenderer>().materials = new[] { new Material(), new Material() };
        Obj("Particle_wandou", pea.transform, Vector3.zero);
        Obj("Particle_flame", pea.transform, Vector3.zero).SetActive(false);
        return pea;
    }

    static GameObject Xpzidan(bool missile)
    {
        // Both kinds are tagged "xpzidan". Only the name and Isdaodan tell a missile apart.
        var bullet = Prefab(missile ? "daodan" : "xpzidan", "xpzidan");
        bullet.AddComponent<Rigidbody>();
        bullet.AddComponent<SphereCollider>().radius = 0.3f;
        var xpzidan = bullet.AddComponent<Xpzidan>();
        xpzidan.Isdaodan = missile;
        xpzidan.daodanBoom = Prefab("daodanBoom", "daodanBoom");
        xpzidan.daodanBoom.AddComponent<SphereCollider>().radius = 2;
        return bullet;
    }

    static GameObject EmoZidan()
    {
        // Tag "emozidan" gets no Zidan, so emozidan alone deals the 3 damage.
        var emo = Bullet("emoZidan", "emozidan");
        var script = emo.AddComponent<emozidan>();
        script.Dam = 3;
        script.vfx = Vfx();
        return emo;
    }

    /// <summary>
    /// Each call makes a new empty template.
    /// </summary>
    static GameObject Vfx() => Prefab("vfx", "Untagged");

    static GameObject Prefab(string name, string tag) => Obj(name, prefabs, Vector3.zero, tag);

    /// <summary>
    /// With a null parent, localPosition is the world position.
    /// </summary>
    static GameObject Obj(string name, Transform parent, Vector3 localPosition, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.parent = parent;
        go.transform.localPosition = localPosition;
        return go;
    }

    static BoxCollider Box(GameObject go, Vector3 size)
    {
        var box = go.AddComponent<BoxCollider>();
        box.size = size;
        return box;
    }

    // Sets a [SerializeField] private field, as Unity's inspector does.
    static void Wire(Component script, string field, object value)
    {
        // GetField returns null for a name the runtime type does not declare or inherit, so a
        // misspelt field throws a NullReferenceException here.
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(script, value);
    }
}
