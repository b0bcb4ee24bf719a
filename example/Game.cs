/*
 * Drives the built scenes from typed lines. Load registers Scene's builders, resets the quit flag,
 * the time scale, the exception count and the cursor, then loads a scene. Each later Play call
 * turns one line into held keys, a wheel step, a cursor position and a frame count, runs that many
 * frames and returns Hud's text. The cursor in mouse is the only state kept from line to line.
 * Show and Value print an object's transform and its scripts' public fields by reflection. Load
 * must come first, since Play and Hud look up objects that the scene builds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// The host's part: loads a scene, feeds one line of typed input to the frames and prints the HUD.
/// </summary>
public static class Game
{
    static Vector3 mouse;

    public static void Load(int scene)
    {
        // Builders must be registered before LoadScene asks for scene 0 or 1.
        Scene.Register();
        // A reload starts with no exceptions counted, no pending quit and the time scale at 1.
        Engine.Exceptions = 0;
        Application.quitRequested = false;
        Time.timeScale = 1;
        mouse = new Vector3(Camera.CentreX, Camera.CentreY, 0);
        // Before the first frame, no keys are held, the wheel is still and the cursor is centred.
        Input.Set(new KeyCode[0], 0, mouse);
        SceneManager.LoadScene(scene);
    }

    // Plays one line: keys and buttons held for its frames, ScrollUp/ScrollDown, @X,Y, *N;
    // or click NAME, or show NAME. A line that is only a comment returns null.
    public static string Play(string line)
    {
        if (line.TrimStart().StartsWith("#"))
            return null;
        // Drops a trailing comment, so "W *30 # walk" becomes "W *30".
        string text = line.Split('#')[0].Trim();
        if (text.StartsWith("show "))
            return Show(text.Substring(5).Trim());
        if (text.StartsWith("click "))
        {
            string button = text.Substring(6).Trim();
            GameObject target = GameObject.Find(button);
            if (target == null)
                return "no button " + button;
            // The message is named after the button and goes to the button's parent, so the button
            // must have a parent. Clearing text then runs one frame with nothing held.
            target.transform.parent.gameObject.SendMessage(button);
            text = "";
        }
        var keys = new List<KeyCode>();
        float wheel = 0;
        int frames = 1;
        // A later *N overrides an earlier one. A token that fits no form, such as "*x" or "@1",
        // ends the line with an error before any frame runs.
        foreach (string token in text.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            if (token.StartsWith("*") && int.TryParse(token.Substring(1), out int n))
                frames = n;
            else if (token.StartsWith("@") && token.Substring(1).Split(',') is var xy && xy.Length == 2)
                mouse = new Vector3(float.Parse(xy[0]), float.Parse(xy[1]), 0);
            else if (token == "ScrollUp" || token == "ScrollDown")
                wheel = token == "ScrollUp" ? 0.1f : -0.1f;
            else if (Enum.TryParse(token, out KeyCode key))
                keys.Add(key);
            else
                return "unknown input: " + token;
        }
        // Wheel input is given on frame 0 only, so "ScrollUp *10" scrolls once and then holds for
        // 9 frames. A quit requested mid-line stops the remaining frames.
        for (int i = 0; i < frames && !Application.quitRequested; i++)
        {
            Input.Set(keys, i == 0 ? wheel : 0, mouse);
            Engine.Frame();
        }
        return Hud();
    }

    /// <summary>
    /// Needs Player, UIManager, WeaponHolder and TemEnemy to exist. The mecha part shows only when
    /// "jijia" is found, which is not the case in scene 0, where it is built inactive. With no
    /// panel active, the list shows "-".
    /// </summary>
    public static string Hud()
    {
        var player = GameObject.Find("Player");
        var mecha = GameObject.Find("jijia")?.GetComponent<JijiaJiashi>();
        var ui = UIManager.Instance;
        var panels = new[] { ui.Victory, ui.Defeat, ui.Pause }.Where(p => p.activeSelf).Select(p => p.name);
        return $"frame {Time.frameCount} {Time.unscaledTime:F2}s | sun {ui.SunNumText.text} | score {ui.ScoreText.text}"
            + $" | health {player.GetComponent<PlaerManager>().Bar.fillAmount:F2} | hats {WeaponHolder.instance.HatNum}"
            + $" | weapon {WeaponHolder.instance.selectWeapon} | player {player.transform.position} | enemies {TemEnemy.Instance.jiangshiCount}"
            + (mecha == null ? "" : $" | mecha {mecha.health} shells {mecha.paoCount} charge {mecha.dianjuCore}")
            + $" | panels {string.Join(",", panels.DefaultIfEmpty("-"))} | timeScale {Time.timeScale:0.###} | exceptions {Engine.Exceptions}";
    }

    // The inspector's view of an active object.
    static string Show(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null)
            return "no active object " + name;
        var lines = new List<string> { $"{name}: position {go.transform.position} forward {go.transform.forward} scale {go.transform.localScale}" };
        foreach (MonoBehaviour script in go.GetComponents<MonoBehaviour>())
        {
            // Public instance fields only. Fields declared by types in Engine's assembly are
            // dropped.
            var fields = script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)
                .Where(f => f.DeclaringType.Assembly != typeof(Engine).Assembly)
                .Select(f => f.Name + "=" + Value(f.GetValue(script)));
            lines.Add("  " + script.GetType().Name + ": " + string.Join(", ", fields));
        }
        return string.Join(Environment.NewLine, lines);
    }

    /// <summary>
    /// A Unity object that compares equal to null prints "null". A component prints its
    /// GameObject's name, and another Unity object its own name. A collection prints as a count
    /// such as "3 items", and anything else is left for string formatting.
    /// </summary>
    static object Value(object value)
    {
        if (value is UnityEngine.Object o)
            return o == null ? "null" : (o as Component)?.gameObject.name ?? o.name;
        return value is System.Collections.ICollection list ? list.Count + " items" : value;
    }
}
