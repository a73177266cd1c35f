// Stand-in for Unity's player loop (Engine, the host's frame runner) and Time, Random, Debug, Application, LayerMask.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        internal static readonly List<GameObject> Scene = new List<GameObject>();
        internal static readonly List<Object> Pending = new List<Object>();
        internal static readonly List<(float At, Action Call)> Delayed = new List<(float, Action)>();
        private static double _time;

        public static void Reset()
        {
            Scene.Clear();
            Pending.Clear();
            Delayed.Clear();
            Time.time = Time.deltaTime = 0;
            _time = 0;
        }

        /// One frame: Start once, Update, delayed calls, LateUpdate, then pending Destroys.
        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            Time.time = (float)(_time += deltaTime);
            Call("Start", b => b.enabled && !b._started && (b._started = true));
            Call("Update", b => b.enabled && b._started);
            foreach (var d in Delayed.Where(d => d.At <= Time.time).ToList())
            {
                Delayed.Remove(d);
                d.Call();
            }
            Call("LateUpdate", b => b.enabled && b._started);
            for (; Pending.Count > 0; Pending.RemoveAt(0)) Kill(Pending[0]);
        }

        public static void Run(float seconds, float deltaTime = 0.02f)
        {
            for (var i = (int)Math.Round(seconds / deltaTime); i > 0; i--) Frame(deltaTime);
        }

        /// Awake once on the behaviours of an object (and children) active in the hierarchy.
        internal static void Wake(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            foreach (var b in go._components.OfType<Behaviour>().Where(b => !b._awoken).ToArray())
            {
                b._awoken = true;
                Send(b, "Awake");
            }
            foreach (var t in go.transform._children.ToArray()) Wake(t.gameObject);
        }

        private static void Call(string message, Func<Behaviour, bool> pick)
        {
            foreach (var go in Scene.ToArray())
            {
                foreach (var b in go._components.OfType<Behaviour>().ToArray())
                {
                    if (go.activeInHierarchy && pick(b)) Send(b, message);
                }
            }
        }

        private static void Kill(Object o)
        {
            if (o is null || o._destroyed) return;
            o._destroyed = true;
            if (o is GameObject go)
            {
                Scene.Remove(go);
                go.transform.parent?._children.Remove(go.transform);
                foreach (var c in go._components.ToArray()) Kill(c);
                foreach (var t in go.transform._children.ToArray()) Kill(t.gameObject);
            }
            else if (o is Component c)
            {
                c.gameObject._components.Remove(c);
                if (c is Behaviour b && b._awoken) Send(b, "OnDestroy");
            }
        }

        /// Calls a message (no arguments, any access, in the class or a base) if the target has it.
        /// An exception it throws is logged and the caller goes on, as in Unity.
        internal static void Send(object target, string message)
        {
            for (var t = target.GetType(); t != null; t = t.BaseType)
            {
                var m = t.GetMethod(message, Declared, Type.EmptyTypes);
                if (m != null)
                {
                    try
                    {
                        m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, null, null);
                    }
                    catch (Exception e)
                    {
                        Debug.LogError(e);
                    }
                    return;
                }
            }
        }

        internal static IEnumerable<FieldInfo> AllFields(Type type)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                foreach (var f in t.GetFields(Declared)) yield return f;
            }
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Random
    {
        private static System.Random _random = new System.Random();

        public static void InitState(int seed) => _random = new System.Random(seed);

        /// <summary>
        /// Gives values from min up to but never max, since NextDouble stays below 1; Unity's float
        /// Range can also return max.
        /// </summary>
        public static float Range(float min, float max) => min + (float)_random.NextDouble() * (max - min);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>
        /// Settable here and defaulting to a temporary folder, unlike Unity, where the path is
        /// read-only and set by the platform.
        /// </summary>
        public static string persistentDataPath { get; set; } = Path.Combine(Path.GetTempPath(), "survival-data");
    }

    public static class LayerMask
    {
        private static readonly Dictionary<string, int> Layers = new Dictionary<string, int> { ["Default"] = 0 };

        /// <summary>
        /// An unknown name is registered as a new layer with the next free index, unlike Unity,
        /// which returns -1 for a layer name that is not defined.
        /// </summary>
        public static int NameToLayer(string layerName) => Layers.TryGetValue(layerName, out var i) ? i : Layers[layerName] = Layers.Count;
    }
}
