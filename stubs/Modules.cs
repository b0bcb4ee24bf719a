// A plain stand-in for the Unity engine's UI, navigation and scene modules, not the engine.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        float fill = 1f;

        // Kept within 0 and 1, as Unity keeps it.
        public float fillAmount { get => fill; set => fill = Math.Clamp(value, 0f, 1f); }
    }
}

namespace UnityEngine.AI
{
    // Walks straight toward its destination at its speed while not stopped.
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float angularSpeed = 120f;
        public bool isStopped;
        [NonSerialized] Vector3? destination;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            return true;
        }

        internal void Move(float dt)
        {
            if (isStopped || destination == null)
                return;
            Vector3 gap = destination.Value - transform.position;
            float step = speed * dt;
            transform.position = gap.magnitude <= step ? destination.Value : transform.position + gap.normalized * step;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
        internal static int pending = -1;

        // The host's side: the builder that makes the scene of this build index.
        public static void Register(int sceneBuildIndex, Action builder) { builders[sceneBuildIndex] = builder; }

        // Destroys every object and builds the scene; asked for inside a frame, it happens at the frame's end.
        public static void LoadScene(int sceneBuildIndex)
        {
            if (Engine.inFrame)
            {
                pending = sceneBuildIndex;
                return;
            }
            pending = -1;
            Engine.Clear();
            builders[sceneBuildIndex]();
        }
    }
}
