// Stand-in for the game engine's frame loop and scene loading, with the calls a host makes: not the
// engine. No renderer, no collisions, no gravity: bodies move by their velocity.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float FrameTime = 1f / 60f;

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<GameObject> destroys = new List<GameObject>();
        internal static string pendingScene;

        /// <summary>Builds the named scene when it is loaded; scenes are not files.</summary>
        public static Action<string> SceneBuilder;

        /// <summary>Exceptions the scripts threw; as in the engine, each is logged and the frame goes on.</summary>
        public static readonly List<Exception> Errors = new List<Exception>();

        /// <summary>The objects of the running scene, in the order they were made.</summary>
        public static IReadOnlyList<GameObject> Objects => objects;

        public static void Reset()
        {
            objects.Clear();
            destroys.Clear();
            pendingScene = null;
            Errors.Clear();
            Time.deltaTime = 0;
            Time.realtimeSinceStartup = 0;
            Input.Reset();
        }

        /// <summary>Keeps the object and its children out of the running scene, to be copied.</summary>
        public static void Prefab(GameObject root)
        {
            foreach (var o in Tree(root)) objects.Remove(o);
        }

        /// <summary>Destroys what DontDestroyOnLoad does not keep and builds the named scene.</summary>
        public static void Load(string sceneName)
        {
            pendingScene = null;
            destroys.AddRange(objects.Where(o => o.transform.parent == null && !o.keepOnLoad));
            DestroyPending();
            SceneBuilder(sceneName);
        }

        /// <summary>One frame: Awakes, due Starts, Updates, bodies moved, destroys, a pending scene load,
        /// which it tells.</summary>
        public static bool RunFrame()
        {
            Time.deltaTime = FrameTime;
            Time.realtimeSinceStartup += FrameTime;
            Wake(objects);
            foreach (var behaviour in Active<MonoBehaviour>(objects).Where(b => b.awoken && !b.started))
            {
                if (!Live(behaviour)) continue;
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (var behaviour in Active<MonoBehaviour>(objects).Where(b => b.started))
            {
                if (Live(behaviour)) Call(behaviour, "Update");
            }
            foreach (var body in Active<Rigidbody>(objects))
            {
                body.transform.position += body.velocity * Time.deltaTime;
            }
            DestroyPending();
            Input.EndFrame();
            if (pendingScene == null) return false;
            Load(pendingScene);
            return true;
        }

        static bool Live(MonoBehaviour behaviour) => !behaviour.gameObject.destroyed && behaviour.gameObject.activeInHierarchy;

        /// <summary>The components of that type on the active objects, taken before any is called.</summary>
        internal static List<T> Active<T>(IEnumerable<GameObject> from) =>
            from.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToList();

        static void Wake(IEnumerable<GameObject> from)
        {
            foreach (var behaviour in Active<MonoBehaviour>(from))
            {
                if (behaviour.awoken || !Live(behaviour)) continue;
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
        }

        static IEnumerable<GameObject> Tree(GameObject root) =>
            new[] { root }.Concat(root.transform.children.ToList().SelectMany(c => Tree(c.gameObject)));

        static void DestroyPending()
        {
            while (destroys.Count > 0)
            {
                var root = destroys[0];
                destroys.RemoveAt(0);
                if (root.destroyed) continue;
                var tree = Tree(root).ToList();
                foreach (var o in tree)
                {
                    o.destroyed = true;
                    objects.Remove(o);
                }
                root.transform.parent = null;
                foreach (var behaviour in tree.SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => b.awoken))
                {
                    Call(behaviour, "OnDestroy");
                }
            }
        }

        internal static void Call(MonoBehaviour behaviour, string methodName, object value = null)
        {
            var method = behaviour.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (method == null) return;
            try
            {
                method.Invoke(behaviour, method.GetParameters().Length == 0 ? null : new[] { value });
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException);
            }
        }

        internal static void Report(Exception e)
        {
            Errors.Add(e);
            Console.Error.WriteLine(e);
        }

        /// <summary>Copies the hierarchy with its components and their serialized fields; references
        /// into the original point at the copy. The copy is named "name(Clone)" and wakes at once.</summary>
        internal static GameObject Copy(GameObject original)
        {
            var map = new Dictionary<Object, Object>();
            var copy = CopyTree(original, null, map);
            copy.name = original.name + "(Clone)";
            foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
            {
                for (var type = pair.Key.GetType(); type != typeof(Component); type = type.BaseType)
                {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (field.IsPublic || field.IsDefined(typeof(SerializeField)))
                        {
                            field.SetValue(pair.Value, Remap(field.GetValue(pair.Key), map));
                        }
                    }
                }
            }
            Wake(Tree(copy));
            return copy;
        }

        static GameObject CopyTree(GameObject original, Transform parent, Dictionary<Object, Object> map)
        {
            var copy = new GameObject(original.name);
            copy.SetActive(original.activeSelf);
            copy.transform.parent = parent;
            copy.transform.position = original.transform.position;
            copy.transform.rotation = original.transform.rotation;
            copy.transform.localScale = original.transform.localScale;
            map[original] = copy;
            map[original.transform] = copy.transform;
            foreach (var component in original.components.Skip(1))
            {
                map[component] = copy.Attach((Component)Activator.CreateInstance(component.GetType()));
            }
            foreach (var child in original.transform.children) CopyTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static object Remap(object value, Dictionary<Object, Object> map)
        {
            if (value is Object obj) return map.TryGetValue(obj, out var copy) ? copy : obj;
            if (!(value is Array array)) return value;
            var copied = (Array)array.Clone();
            for (int i = 0; i < copied.Length; ++i) copied.SetValue(Remap(array.GetValue(i), map), i);
            return copied;
        }
    }
}
