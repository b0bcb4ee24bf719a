// A plain stand-in for the Unity engine, not the engine: animators, cameras, renderers and sound as plain holders.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        // Each parameter's clip: its animation events, in time order; "" is the entry clip.
        public Dictionary<string, List<(float time, Action<GameObject> action)>> clips = new Dictionary<string, List<(float, Action<GameObject>)>>();
        [NonSerialized] Dictionary<string, bool> bools = new Dictionary<string, bool>();
        [NonSerialized] Dictionary<string, (float elapsed, int next)> playing = new Dictionary<string, (float, int)>();
        [NonSerialized] bool entered;
        // A trigger's clip, once started, plays alone: the state the object ends in.
        [NonSerialized] string trigger;

        // The host's side: the scene's clip for this parameter raises action at time after it starts.
        public void AddEvent(string parameter, float time, Action<GameObject> action)
        {
            if (!clips.TryGetValue(parameter, out var events))
                clips[parameter] = events = new List<(float, Action<GameObject>)>();
            events.Add((time, action));
            events.Sort((x, y) => x.time.CompareTo(y.time));
        }

        public bool GetBool(string name) => bools.TryGetValue(name, out bool v) && v;

        public void SetBool(string name, bool value)
        {
            bool was = GetBool(name);
            bools[name] = value;
            if (value && !was)
                Play(name);
        }

        public void SetTrigger(string name)
        {
            if (trigger != null || !clips.ContainsKey(name))
                return;
            playing.Clear();
            Play(name);
            trigger = name;
        }

        void Play(string name)
        {
            if (trigger == null && clips.ContainsKey(name) && !playing.ContainsKey(name))
                playing[name] = (0f, 0);
        }

        // Runs the events that are due; a clip ends after its last event and starts again while its bool is true.
        internal void Tick(float dt)
        {
            if (!entered)
            {
                entered = true;
                Play("");
            }
            foreach (string name in playing.Keys.ToList())
            {
                var (elapsed, next) = playing[name];
                elapsed += dt;
                var events = clips[name];
                while (next < events.Count && events[next].time <= elapsed && !destroyed)
                {
                    try { events[next++].action(gameObject); }
                    catch (Exception e) { Engine.Report("Animator " + name, e); }
                }
                playing.Remove(name);
                if (next < events.Count)
                    playing[name] = (elapsed, next);
                else if (GetBool(name))
                    Play(name);
            }
        }
    }

    // Seen from above: screen x follows world x and screen y world z, PixelsPerUnit pixels to the unit
    // round the screen's centre; z is the height below the camera.
    public class Camera : Behaviour
    {
        public const float PixelsPerUnit = 20f, CentreX = 960f, CentreY = 540f;

        public static Camera main => Engine.components.OfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.activeInHierarchy && c.gameObject.tag == "MainCamera");

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 c = transform.position;
            return new Vector3(CentreX + (p.x - c.x) * PixelsPerUnit, CentreY + (p.z - c.z) * PixelsPerUnit, c.y - p.y);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            Vector3 c = transform.position;
            return new Vector3(c.x + (s.x - CentreX) / PixelsPerUnit, c.y - s.z, c.z + (s.y - CentreY) / PixelsPerUnit);
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class MeshRenderer : Renderer
    {
        Material[] list = new Material[0];

        // A copy each way, as in Unity.
        public Material[] materials
        {
            get => (Material[])list.Clone();
            set => list = (Material[])value.Clone();
        }

        // The same array without copies of the materials, which this stand-in never makes.
        public Material[] sharedMaterials { get => materials; set => materials = value; }
    }

    public class SkinnedMeshRenderer : Renderer { }

    public class LineRenderer : Renderer { }

    public class AudioSource : Behaviour
    {
        [NonSerialized] public int plays;

        public void Play() { plays++; }
    }
}
