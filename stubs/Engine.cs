// Stand-in for Unity's engine (UnityEngine): the frame loop that Unity runs, with its coroutines,
// destroys and scene loads, and the engine services that src/ calls. Nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        // Game time advances this much a frame.
        const double Step = 1.0 / 60;

        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly List<GameObject> destroying = new List<GameObject>();
        internal static string sceneToLoad;
        static readonly List<Routine> routines = new List<Routine>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly Dictionary<(Type, string), MethodInfo> messages = new Dictionary<(Type, string), MethodInfo>();
        static int frame;
        static double time;

        class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public double resumeAt;
        }

        // The host registers how each scene is built; SceneManager.LoadScene builds it again.
        public static void AddScene(string name, Action build)
        {
            scenes[name] = build;
        }

        // A fresh start: no scene, no objects, not even those kept across loads.
        public static void Clear()
        {
            roots.Clear();
            components.Clear();
            destroying.Clear();
            routines.Clear();
            sceneToLoad = null;
            Input.Next(null);
        }

        // Every object of the scene, parents before their children.
        public static IEnumerable<GameObject> All()
        {
            Stack<Transform> open = new Stack<Transform>();
            for (int i = roots.Count - 1; i >= 0; i--) open.Push(roots[i].transform);
            while (open.Count > 0)
            {
                Transform next = open.Pop();
                yield return next.gameObject;
                for (int i = next.childCount - 1; i >= 0; i--) open.Push(next.GetChild(i));
            }
        }

        // One frame: Start where due, then the host's input, Update, the coroutines that are due,
        // and at the end the destroys and a requested scene load.
        public static void Frame(ICollection<KeyCode> keysHeld, Action input)
        {
            frame++;
            time = frame * Step;
            Input.Next(keysHeld);
            // Of Unity's per-frame messages, only Start and Update are sent here; Unity also sends
            // others, such as FixedUpdate and LateUpdate.
            foreach (Component component in components.ToArray())
            {
                if (!component.started && Live(component))
                {
                    component.started = true;
                    Send(component, "Start");
                }
            }
            input?.Invoke();
            foreach (Component component in components.ToArray())
            {
                if (component.started && Live(component)) Send(component, "Update");
            }
            foreach (Routine routine in routines.ToArray())
            {
                // Unity stops an object's coroutines when the object is deactivated; here they
                // keep resuming until it is destroyed.
                if (routine.owner.gameObject.destroyed) routines.Remove(routine);
                else if (routine.frame < frame && time >= routine.resumeAt - 1e-6) Advance(routine);
            }
            foreach (GameObject gameObject in destroying) Remove(gameObject);
            destroying.Clear();
            if (sceneToLoad != null)
            {
                string name = sceneToLoad;
                sceneToLoad = null;
                foreach (GameObject gameObject in roots.ToArray())
                {
                    if (!gameObject.kept) Remove(gameObject);
                }
                scenes[name]();
            }
            components.RemoveAll(component => component.gameObject.destroyed);
        }

        static bool Live(Component component)
        {
            return component.gameObject.activeInHierarchy && !(component is Behaviour behaviour && !behaviour.enabled);
        }

        // Start and Update are private in the scripts, so they are found by reflection.
        static void Send(Component component, string message)
        {
            (Type, string) key = (component.GetType(), message);
            if (!messages.TryGetValue(key, out MethodInfo method))
            {
                method = key.Item1.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes);
                messages[key] = method;
            }
            method?.Invoke(component, null);
        }

        static void Remove(GameObject gameObject)
        {
            if (gameObject.destroyed) return;
            gameObject.transform.Detach();
            MarkDestroyed(gameObject);
        }

        static void MarkDestroyed(GameObject gameObject)
        {
            gameObject.destroyed = true;
            gameObject.inScene = false;
            for (int i = 0; i < gameObject.transform.childCount; i++) MarkDestroyed(gameObject.transform.GetChild(i).gameObject);
        }

        // Runs the coroutine to its first yield at once.
        internal static void Run(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            routines.Add(routine);
            Advance(routine);
        }

        static void Advance(Routine routine)
        {
            if (!routine.body.MoveNext())
            {
                routines.Remove(routine);
                return;
            }
            routine.frame = frame;
            // Unity scales WaitForSeconds by Time.timeScale; here the wait is measured on this
            // loop's fixed-step time.
            routine.resumeAt = time + (routine.body.Current is WaitForSeconds wait ? wait.seconds : 0);
        }

        // Copies the object with its children and components; fields that point into the copied
        // tree point into the copy.
        internal static GameObject Copy(GameObject original)
        {
            Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
            GameObject copy = CopyTree(original, copies);
            copy.name = original.name + "(Clone)";
            foreach (Object made in copies.Values)
            {
                if (made is Component component && !(made is Transform)) PointIntoCopy(component, copies);
            }
            return copy;
        }

        static GameObject CopyTree(GameObject original, Dictionary<Object, Object> copies)
        {
            GameObject copy = new GameObject(original.name) { tag = original.tag };
            copy.SetActive(original.activeSelf);
            copies[original] = copy;
            copies[original.transform] = copy.transform;
            foreach (Component component in original.components)
            {
                Component made = component.Copy();
                made.gameObject = copy;
                copy.components.Add(made);
                components.Add(made);
                copies[component] = made;
            }
            for (int i = 0; i < original.transform.childCount; i++)
            {
                CopyTree(original.transform.GetChild(i).gameObject, copies).transform.SetParent(copy.transform, false);
            }
            return copy;
        }

        static void PointIntoCopy(Component component, Dictionary<Object, Object> copies)
        {
            for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    object value = field.GetValue(component);
                    if (value is Object target && copies.TryGetValue(target, out Object copy))
                    {
                        field.SetValue(component, copy);
                    }
                    else if (value is Object[] targets)
                    {
                        Object[] list = (Object[])targets.Clone();
                        for (int i = 0; i < list.Length; i++)
                        {
                            if (list[i] != null && copies.TryGetValue(list[i], out copy)) list[i] = copy;
                        }
                        field.SetValue(component, list);
                    }
                }
            }
        }
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    /// <summary>
    /// Only these keys exist, numbered from 0; Unity's KeyCode has many more, with other values,
    /// such as 99 for C.
    /// </summary>
    public enum KeyCode { C, F, Q, R, S, W, X, Space }

    // The host says which keys are down each frame.
    public static class Input
    {
        static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = new HashSet<KeyCode>();

        internal static void Next(ICollection<KeyCode> keys)
        {
            before = held;
            held = new HashSet<KeyCode>(keys ?? new KeyCode[0]);
        }

        public static bool GetKey(KeyCode key)
        {
            return held.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return held.Contains(key) && !before.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return before.Contains(key) && !held.Contains(key);
        }
    }

    // Holds the prefabs that the host registers in place of a Resources folder.
    public static class Resources
    {
        static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();

        public static void Add(string path, GameObject prefab)
        {
            prefab.transform.Detach();
            prefab.inScene = false;
            assets[path] = prefab;
        }

        public static Object Load(string path)
        {
            return assets.TryGetValue(path, out Object asset) ? asset : null;
        }

        /// <summary>
        /// This body is empty and returns nothing, unlike Unity's, which unloads unreferenced
        /// assets and returns an AsyncOperation.
        /// </summary>
        public static void UnloadUnusedAssets()
        {
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    public static class Application
    {
        // There is no browser: the address is printed.
        public static void OpenURL(string url)
        {
            Console.WriteLine("OpenURL: " + url);
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The scene is built again at the end of the frame.
        public static void LoadScene(string sceneName)
        {
            Engine.sceneToLoad = sceneName;
        }
    }
}
