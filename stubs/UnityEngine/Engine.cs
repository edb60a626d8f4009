// Stand-in for the Unity engine: the host's side of it, which the engine itself would be. The
// example or a test lists the build's scenes, gives the code that makes a scene's objects, makes
// prefabs, and plays frames; each frame sends the scripts their messages as the engine does.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>The real time one frame lasts, in seconds.</summary>
        public const double FrameSeconds = 0.02;
        private const double Epsilon = 1e-9;

        private class Invocation { public MonoBehaviour owner; public string method; public double due; public float rate; }
        private class Routine { public MonoBehaviour owner; public IEnumerator steps; public int frame; public double resumeAt; public AsyncOperation operation; }
        private class Load { public string name; public bool additive; public AsyncOperation operation; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static double time;
        internal static bool quit;
        internal static Scene activeScene = new Scene { name = string.Empty, buildIndex = -1 };

        private static readonly List<string> scenes = new List<string>();
        private static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        private static readonly List<Invocation> invokes = new List<Invocation>();
        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly List<KeyValuePair<Object, double>> destroys = new List<KeyValuePair<Object, double>>();
        private static readonly List<Load> loads = new List<Load>();
        private static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();
        private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        /// <summary>Destroys every object and starts again from a clean engine state.</summary>
        public static void Reset()
        {
            foreach (GameObject gameObject in objects.ToArray()) DestroyNow(gameObject);
            objects.Clear();
            scenes.Clear();
            builders.Clear();
            invokes.Clear();
            routines.Clear();
            destroys.Clear();
            loads.Clear();
            contacts.Clear();
            activeScene = new Scene { name = string.Empty, buildIndex = -1 };
            time = 0;
            quit = false;
            Time.timeScale = 1f;
            Time.deltaTime = 0f;
            Time.frameCount = 0;
            Input.Reset();
            PlayerPrefs.DeleteAll();
        }

        /// <summary>The build's scene names; the position is the build index.</summary>
        public static void SetBuildScenes(params string[] names)
        {
            scenes.Clear();
            scenes.AddRange(names);
        }

        /// <summary>The code that makes a scene's objects when it loads.</summary>
        public static void DefineScene(string name, Action build) { builders[name] = build; }

        /// <summary>An object made as an asset: outside every scene, kept by loads, found by no Find.
        /// Children parented to it become part of it.</summary>
        public static GameObject Prefab(string name)
        {
            GameObject prefab = new GameObject(name);
            MakeAsset(prefab);
            return prefab;
        }

        public static void PlayFrames(int frames)
        {
            for (int i = 0; i < frames && !quit; i++) Frame();
        }

        public static void PlaySeconds(float seconds) { PlayFrames((int)Math.Round(seconds / FrameSeconds)); }

        private static void Frame()
        {
            Time.frameCount++;
            // Every frame lasts exactly 0.02 s, scaled by timeScale, while Unity measures each
            // frame's real duration.
            Time.deltaTime = (float)(FrameSeconds * Time.timeScale);
            time += FrameSeconds * Time.timeScale;
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (Live(behaviour) && !behaviour.started)
                {
                    behaviour.started = true;
                    Send(behaviour, "Start");
                }
            }
            if (Time.timeScale > 0)
            {
                // FixedUpdate runs once per frame whenever time runs; Unity runs it once per 0.02
                // s of scaled time, so at time scale 0.5 only every second frame.
                SendToStarted("FixedUpdate");
                Contacts();
            }
            SendToStarted("Update");
            RunInvokes();
            RunRoutines();
            RunDestroys();
            while (loads.Count > 0)
            {
                Load load = loads[0];
                loads.RemoveAt(0);
                PerformLoad(load.name, load.additive);
                load.operation.isDone = true;
            }
        }

        private static MonoBehaviour[] Behaviours()
        {
            return objects.ToArray().SelectMany(o => o.components.OfType<MonoBehaviour>().ToArray()).ToArray();
        }

        private static bool Live(MonoBehaviour behaviour)
        {
            return behaviour && behaviour.enabled && behaviour.gameObject.activeInHierarchy;
        }

        private static void SendToStarted(string message)
        {
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (Live(behaviour) && behaviour.started) Send(behaviour, message);
            }
        }

        /// <summary>Calls the message by name, private ones included; an exception is logged and the
        /// loop goes on.</summary>
        private static void Send(MonoBehaviour behaviour, string message, object argument = null)
        {
            Type type = behaviour.GetType();
            if (!methods.TryGetValue((type, message), out MethodInfo method))
            {
                for (Type declaring = type; method == null && declaring != typeof(MonoBehaviour); declaring = declaring.BaseType)
                {
                    method = declaring.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                        .FirstOrDefault(m => m.Name == message && m.GetParameters().Length == (argument == null ? 0 : 1));
                }
                methods[(type, message)] = method;
            }
            if (method == null) return;
            try
            {
                method.Invoke(behaviour, argument == null ? null : new[] { argument });
            }
            catch (TargetInvocationException exception)
            {
                Debug.LogError(type.Name + "." + message + ": " + exception.InnerException);
            }
        }

        internal static void Awake(MonoBehaviour behaviour)
        {
            if (behaviour.awoken) return;
            behaviour.awoken = true;
            Send(behaviour, "Awake");
        }

        internal static void AwakeTree(GameObject gameObject)
        {
            if (gameObject.asset || !gameObject.activeInHierarchy) return;
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToArray()) Awake(behaviour);
            foreach (Transform child in gameObject.transform) AwakeTree(child.gameObject);
        }

        internal static void MakeAsset(GameObject gameObject)
        {
            gameObject.asset = true;
            objects.Remove(gameObject);
            foreach (Transform child in gameObject.transform) MakeAsset(child.gameObject);
        }

        /// <summary>Every two enabled colliders of active objects whose bounds start to overlap, one of
        /// them a trigger, get OnTriggerEnter on each side.</summary>
        private static void Contacts()
        {
            List<Collider> colliders = objects.Where(o => o.activeInHierarchy)
                .SelectMany(o => o.components.OfType<Collider>()).Where(c => c.enabled).ToList();
            HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
            List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    // Unlike Unity, no Rigidbody is needed for a trigger here, and only
                    // OnTriggerEnter is ever sent, with no Stay, Exit or collision messages; it
                    // goes only to the collider's own object and not also to a parent's Rigidbody
                    // object, as it does in Unity.
                    if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger) || !a.bounds.Intersects(b.bounds)) continue;
                    touching.Add((a, b));
                    if (!contacts.Contains((a, b))) entered.Add((a, b));
                }
            }
            contacts = touching;
            foreach ((Collider a, Collider b) in entered)
            {
                SendTo(a.gameObject, "OnTriggerEnter", b);
                SendTo(b.gameObject, "OnTriggerEnter", a);
            }
        }

        private static void SendTo(GameObject gameObject, string message, object argument)
        {
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToArray())
            {
                if (Live(behaviour)) Send(behaviour, message, argument);
            }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay, float rate)
        {
            invokes.Add(new Invocation { owner = owner, method = method, due = time + delay, rate = rate });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == owner && (method == null || i.method == method));
        }

        private static void RunInvokes()
        {
            foreach (Invocation invocation in invokes.ToArray())
            {
                if (!invocation.owner) invokes.Remove(invocation);
                if (!invokes.Contains(invocation) || time + Epsilon < invocation.due) continue;
                if (invocation.rate > 0) invocation.due += invocation.rate; else invokes.Remove(invocation);
                Send(invocation.owner, invocation.method);
            }
        }

        /// <summary>Runs the routine to its first yield at once.</summary>
        internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator steps)
        {
            Routine routine = new Routine { owner = owner, steps = steps };
            if (Step(routine)) routines.Add(routine);
            return new Coroutine();
        }

        private static bool Step(Routine routine)
        {
            try
            {
                if (!routine.steps.MoveNext()) return false;
            }
            catch (Exception exception)
            {
                Debug.LogError(routine.owner.GetType().Name + " coroutine: " + exception);
                return false;
            }
            routine.frame = Time.frameCount;
            // Any yield other than WaitForSeconds or AsyncOperation, a Coroutine included, resumes
            // on the next frame; Unity waits for a yielded coroutine to finish.
            routine.resumeAt = time + (routine.steps.Current is WaitForSeconds wait ? wait.seconds : 0);
            routine.operation = routine.steps.Current as AsyncOperation;
            return true;
        }

        private static void RunRoutines()
        {
            foreach (Routine routine in routines.ToArray())
            {
                if (!routine.owner || !routine.owner.gameObject.activeInHierarchy) routines.Remove(routine);
                else if (routine.frame < Time.frameCount && time + Epsilon >= routine.resumeAt
                    && (routine.operation == null || routine.operation.isDone) && !Step(routine)) routines.Remove(routine);
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            destroys.Add(new KeyValuePair<Object, double>(obj, time + delay));
        }

        private static void RunDestroys()
        {
            foreach (KeyValuePair<Object, double> destroy in destroys.ToArray())
            {
                if (time + Epsilon < destroy.Value) continue;
                destroys.Remove(destroy);
                DestroyNow(destroy.Key);
            }
        }

        private static void DestroyNow(Object obj)
        {
            if (!obj) return;
            // Destroyed objects and components get no OnDestroy here, unlike Unity.
            obj.destroyed = true;
            if (obj is GameObject gameObject)
            {
                foreach (Transform child in gameObject.transform) DestroyNow(child.gameObject);
                foreach (Component component in gameObject.components) component.destroyed = true;
                gameObject.transform.Attach(null);
                objects.Remove(gameObject);
            }
            else if (obj is Component component)
            {
                component.gameObject.components.Remove(component);
            }
        }

        internal static string SceneName(int index)
        {
            return index >= 0 && index < scenes.Count ? scenes[index] : "#" + index;
        }

        internal static AsyncOperation RequestLoad(string name, bool additive)
        {
            Load load = new Load { name = name, additive = additive, operation = new AsyncOperation() };
            loads.Add(load);
            return load.operation;
        }

        /// <summary>A load destroys every object not kept by DontDestroyOnLoad (an additive one none),
        /// makes the scene's objects, then sends OnLevelWasLoaded to every script.</summary>
        private static void PerformLoad(string name, bool additive)
        {
            int index = scenes.IndexOf(name);
            if (index < 0)
            {
                Debug.LogError("Scene '" + name + "' is not in the build's scenes and cannot load; the current scene stays.");
                return;
            }
            if (!additive)
            {
                foreach (GameObject gameObject in objects.ToArray())
                {
                    if (gameObject.transform.parent == null && !gameObject.persistent) DestroyNow(gameObject);
                }
                activeScene = new Scene { name = name, buildIndex = index };
            }
            if (builders.TryGetValue(name, out Action build)) build();
            foreach (MonoBehaviour behaviour in Behaviours())
            {
                if (Live(behaviour)) Send(behaviour, "OnLevelWasLoaded", index);
            }
        }
    }
}
