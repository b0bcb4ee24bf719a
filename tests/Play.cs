using System;
using System.IO;
using System.Linq;
using UnityEngine;

// Plays the example's scene with its input language and finds what a player would see.
static class Play
{
    public static string Run(string line) => Game.Play(line);

    // Loads the scene and plays its first frame, in which its objects wake.
    public static void Load(int scene)
    {
        Game.Load(scene);
        Run("");
    }

    public static GameObject Find(string name) => GameObject.Find(name);

    public static GameObject[] Tagged(string tag) => GameObject.FindGameObjectsWithTag(tag);

    public static GameObject Player => Find("Player");

    public static PlaerManager Manager => Player.GetComponent<PlaerManager>();

    public static Gun Slot(string name) => WeaponHolder.instance.transform.Find(name).GetComponent<Gun>();

    public static GameObject Put(GameObject prefab, Vector3 at) => UnityEngine.Object.Instantiate(prefab, at, Quaternion.identity);

    public static EnemyMovement Enemy(string name, Vector3 at)
    {
        var enemy = Find(name);
        enemy.transform.position = at;
        return enemy.GetComponent<EnemyMovement>();
    }

    // Plays the lines and returns what the scripts logged meanwhile.
    public static string Logged(params string[] lines)
    {
        TextWriter console = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { foreach (string line in lines) Game.Play(line); }
        finally { Console.SetOut(console); }
        return log.ToString();
    }

    public static int[] ActiveSlots() => WeaponHolder.instance.transform.Cast<Transform>()
        .Select((slot, i) => slot.gameObject.activeSelf ? i : -1).Where(i => i >= 0).ToArray();
}
