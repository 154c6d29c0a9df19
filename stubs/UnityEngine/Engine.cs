// Stand-in for the Unity engine: the host's side of it (build list, scene loads, prefabs, the frame
// and the messages it sends). The program that plays the engine's part calls it. Not the engine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine
{
    public static class Engine
    {
        static List<(string name, Action build)> scenes = new List<(string, Action)>();
        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<Coroutine> coroutines = new List<Coroutine>();
        internal static List<(Object obj, float at)> destroying = new List<(Object, float)>();
        internal static int frame, loaded, pending = -1;
        static bool building;
        public static bool quit;

        public static IEnumerable<GameObject> Scene => objects.Where(g => g.activeInHierarchy);

        public static void Register(params (string name, Action build)[] buildList) => scenes = buildList.ToList();

        // Takes an object and its children out of the scene, to be copied by Instantiate.
        public static GameObject Prefab(GameObject g)
        {
            g.prefab = true;
            objects.Remove(g);
            foreach (var child in g.transform.children)
                Prefab(child.gameObject);
            return g;
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / Time.deltaTime); i > 0 && !quit; i--)
                Frame();
        }

        public static void Frame()
        {
            frame++;
            Input.NextFrame();
            // Physics advances once per frame by Time.deltaTime, unlike Unity, which steps it on a
            // fixed timestep that may run zero or several times in one frame.
            Physics2D.Step();
            foreach (var m in Active<MonoBehaviour>())
                if (Runs(m) && !m.started)
                {
                    m.started = true;
                    Send(m, "Start");
                }
            foreach (var m in Active<MonoBehaviour>())
                if (Runs(m))
                    Send(m, "Update");
            foreach (var c in coroutines.ToList())
                if (c.owner.destroyed || Time.time >= c.wakeAt && !c.Step())
                    coroutines.Remove(c);
            foreach (var m in Active<MonoBehaviour>())
                if (Runs(m))
                    Send(m, "LateUpdate");
            foreach (var d in destroying.Where(d => d.at <= Time.time).ToList())
            {
                destroying.Remove(d);
                Kill(d.obj);
            }
            if (pending >= 0)
                Load(pending);
        }

        public static void Load(int index)
        {
            foreach (var g in objects.ToList())
                Kill(g);
            coroutines.Clear();
            destroying.Clear();
            pending = -1;
            quit = false;
            loaded = index;
            Console.WriteLine($"Loaded scene {index} \"{scenes[index].name}\"");
            building = true;
            scenes[index].build();
            building = false;
            foreach (var g in objects.ToList())
                Wake(g);
        }

        internal static void Request(int index, object scene)
        {
            if (index < 0 || index >= scenes.Count)
                Console.WriteLine($"Scene {scene} is not in the build list");
            else
                pending = index;
        }

        internal static int IndexOf(string name) => scenes.FindIndex(s => s.name == name);

        internal static IEnumerable<T> Active<T>() => Scene.SelectMany(g => g.components.OfType<T>())
            .Where(c => !(c is Behaviour b) || b.enabled).ToList();

        static bool Runs(MonoBehaviour m) => m.enabled && !m.destroyed && m.gameObject.activeInHierarchy;

        internal static void Send(MonoBehaviour m, string message, params object[] args)
        {
            var key = (m.GetType(), message);
            if (!methods.TryGetValue(key, out var method))
                methods[key] = method = m.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try
            {
                method?.Invoke(m, args);
            }
            catch (TargetInvocationException e)
            {
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
            }
        }

        internal static void SendAll(GameObject g, string message, params object[] args)
        {
            foreach (var m in g.components.OfType<MonoBehaviour>().ToList())
                if (Runs(m))
                    Send(m, message, args);
        }

        internal static void Wake(GameObject g)
        {
            if (building || g.prefab || !g.activeInHierarchy)
                return;
            foreach (var m in g.components.OfType<MonoBehaviour>().ToList())
                if (!m.awoken)
                {
                    m.awoken = true;
                    Send(m, "Awake");
                }
            foreach (var child in g.transform.children.ToList())
                Wake(child.gameObject);
        }

        /// <summary>
        /// Destroying sends no OnDisable or OnDestroy here, unlike Unity, which sends them to the
        /// object's behaviours.
        /// </summary>
        static void Kill(Object obj)
        {
            if (obj.destroyed)
                return;
            obj.destroyed = true;
            if (obj is Component c)
            {
                c.gameObject.components.Remove(c);
                return;
            }
            var g = (GameObject)obj;
            objects.Remove(g);
            g.transform.parent?.children.Remove(g.transform);
            foreach (var child in g.transform.children.ToList())
                Kill(child.gameObject);
            foreach (var component in g.components)
                component.destroyed = true;
        }

        // Copies an object with its children and components; references to the original's own
        // objects and components point at the copy's.
        internal static T Clone<T>(T original, (Vector3 position, Quaternion rotation)? place) where T : Object
        {
            var map = new Dictionary<Object, Object>();
            var copy = CopyTree(original is Component c ? c.gameObject : original as GameObject, null, map);
            if (place != null)
            {
                copy.transform.position = place.Value.position;
                copy.transform.rotation = place.Value.rotation;
            }
            // Only fields holding an Object or an Object array are remapped here; Unity's
            // Instantiate also remaps references held in serialized lists.
            foreach (var component in map.Values.OfType<Component>())
                for (var type = component.GetType(); type != typeof(Object); type = type.BaseType)
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        field.SetValue(component, Remap(field.GetValue(component), map));
            Wake(copy);
            return (T)map[original];
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object o)
                return map.TryGetValue(o, out var mapped) ? mapped : o;
            if (!(value is Object[] array))
                return value;
            array = (Object[])array.Clone();
            for (int i = 0; i < array.Length; i++)
                array[i] = (Object)Remap(array[i], map);
            return array;
        }

        static GameObject CopyTree(GameObject g, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(g.name) { tag = g.tag };
            copy.SetActive(g.activeSelf);
            map[g] = copy;
            map[g.transform] = copy.transform;
            copy.transform.position = g.transform.position;
            copy.transform.eulerAngles = g.transform.eulerAngles;
            copy.transform.localScale = g.transform.localScale;
            copy.transform.parent = parent;
            foreach (var component in g.components.Where(k => !(k is Transform)))
                map[component] = copy.Attach(component.Copy());
            foreach (var child in g.transform.children)
                CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }
    }
}
