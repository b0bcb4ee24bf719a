// A plain stand-in for the Unity engine, not the engine: objects, components, cloning and destroying.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
#pragma warning disable 660, 661
    public class Object
    {
        public string name;
        internal bool destroyed;

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b) => ReferenceEquals(a, null) || a.destroyed ? ReferenceEquals(b, null) || b.destroyed : ReferenceEquals(a, b);
        public static bool operator !=(Object a, Object b) => !(a == b);

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            GameObject source = original as GameObject ?? (original as Component).gameObject;
            var map = new Dictionary<Object, Object>();
            GameObject clone = CloneTree(source, null, map);
            clone.name = source.name + "(Clone)";
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            foreach (var pair in map)
                if (pair.Key is Component c && c is not Transform)
                    CopyFields(c, (Component)pair.Value, map);
            Engine.Wake(clone);
            return (T)map[original];
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            var go = new GameObject(source.name) { tag = source.tag, activeSelf = source.activeSelf };
            map[source] = go;
            map[source.transform] = go.transform;
            go.transform.parent = parent;
            go.transform.localPosition = source.transform.localPosition;
            go.transform.localRotation = source.transform.localRotation;
            go.transform.localScale = source.transform.localScale;
            foreach (Component c in source.components.Skip(1))
                map[c] = go.Add((Component)Activator.CreateInstance(c.GetType()));
            foreach (Transform child in source.transform)
                CloneTree(child.gameObject, go.transform, map);
            return go;
        }

        // Scripts keep their public and [SerializeField] fields, the engine's parts all of theirs but the
        // [NonSerialized]; references into the original's hierarchy point at the clone's own objects.
        static void CopyFields(Component from, Component to, Dictionary<Object, Object> map)
        {
            for (Type t = from.GetType(); t != typeof(Component); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    bool engine = t.Assembly == typeof(Object).Assembly;
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || !(engine || f.IsPublic || f.IsDefined(typeof(SerializeField))))
                        continue;
                    f.SetValue(to, Remap(f.GetValue(from), map));
                }
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o && map.TryGetValue(o, out Object mapped))
                return mapped;
            if (value is IList list && value is not string)
            {
                var copy = value is Array a ? Array.CreateInstance(a.GetType().GetElementType(), a.Length) : (IList)Activator.CreateInstance(value.GetType());
                for (int i = 0; i < list.Count; i++)
                {
                    if (copy is Array) copy[i] = Remap(list[i], map);
                    else copy.Add(Remap(list[i], map));
                }
                return copy;
            }
            return value;
        }

        public static void Destroy(Object obj, float t = 0f)
        {
            if (obj != null)
                Engine.DestroyLater(obj, t);
        }
    }
#pragma warning restore 660, 661

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class ScriptableObject : Object { }

    public class Texture2D : Object { }

    public class Material : Object
    {
        public Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetFloat(string property, float value) { floats[property] = value; }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        internal readonly List<Component> components = new List<Component>();

        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public Transform transform => (Transform)components[0];
        public GameObject gameObject => this;

        public GameObject(string name)
        {
            this.name = name;
            Add(new Transform());
            Engine.objects.Add(this);
        }

        internal Component Add(Component c)
        {
            c.gameObject = this;
            components.Add(c);
            Engine.components.Add(c);
            return c;
        }

        public T AddComponent<T>() where T : Component, new() => (T)Add(new T());

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        // The host's view of an object's parts, for the example's inspector.
        public T[] GetComponents<T>() => components.OfType<T>().ToArray();

        public void SetActive(bool value)
        {
            bool was = activeInHierarchy;
            activeSelf = value;
            if (!was && activeInHierarchy)
                Engine.Wake(this);
        }

        // Calls the named method on every script of this object.
        public void SendMessage(string methodName) => Send(methodName);

        internal void Send(string methodName, params object[] args)
        {
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToList())
                Engine.Call(script, methodName, args);
        }

        public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);

        /// <summary>
        /// An undefined tag gives an empty array here, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.Where(o => o.tag == tag && o.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        [NonSerialized] public GameObject gameObject;
        [NonSerialized] internal bool awoken, started;

        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));

        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
    }

    public class Transform : Component, IEnumerable
    {
        Transform parentTransform;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform parent
        {
            get => parentTransform;
            // Setting parent keeps the local values here, so the world position moves; Unity's
            // parent setter keeps the world position, as SetParent does.
            set
            {
                parentTransform?.children.Remove(this);
                parentTransform = value;
                value?.children.Add(this);
            }
        }

        // Keeps the world position and rotation.
        public void SetParent(Transform p)
        {
            Vector3 pos = position;
            Quaternion rot = rotation;
            parent = p;
            position = pos;
            rotation = rot;
        }

        public int childCount => children.Count;
        public IEnumerator GetEnumerator() => children.ToList().GetEnumerator();

        // Finds a descendant by a path of names, through inactive children too.
        public Transform Find(string path)
        {
            Transform t = this;
            foreach (string part in path.Split('/'))
            {
                t = t.children.FirstOrDefault(c => c.gameObject.name == part);
                if (t == null)
                    return null;
            }
            return t;
        }

        public Vector3 position
        {
            // Parent scale is left out here, unlike Unity, whose world position takes in the
            // parent's scale.
            get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
            set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
        }

        public Quaternion rotation
        {
            get => parent == null ? localRotation : parent.rotation * localRotation;
            set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
        }

        public Vector3 localEulerAngles
        {
            get => localRotation.eulerAngles;
            set => localRotation = Quaternion.Euler(value);
        }

        public Vector3 forward
        {
            get => rotation * Vector3.forward;
            set => rotation = Quaternion.LookRotation(value);
        }

        public Vector3 up => rotation * Vector3.up;

        public void Translate(Vector3 translation) => position += rotation * translation;

        public void Rotate(Vector3 axis, float angle) => localRotation = localRotation * Quaternion.AngleAxis(angle, axis);

        public void LookAt(Transform target) => LookAt(target.position);

        public void LookAt(Vector3 worldPosition)
        {
            if (worldPosition != position)
                rotation = Quaternion.LookRotation(worldPosition - position);
        }
    }
}
