// Part of the plain stand-in for the Unity 3 engine: the player loop that the host drives
// (scenes, frames, coroutines, destroys, triggers, input and asset loaders). Nothing renders.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        class Routine
        {
            public MonoBehaviour owner;
            public string name;
            public IEnumerator body;
            public double wakeTime;
            public int wakeFrame;
        }

        public const float FrameTime = 0.02f;

        public static Touch[] touches = new Touch[0];
        public static Vector3 acceleration;
        public static HashSet<string> keys = new HashSet<string>();
        public static bool quit;

        internal static double time;
        internal static int frameCount;
        internal static int loadedLevel;
        internal static List<GameObject> objects = new List<GameObject>();

        static List<KeyValuePair<string, Action>> scenes = new List<KeyValuePair<string, Action>>();
        static List<KeyValuePair<string, Func<string, Object>>> loaders = new List<KeyValuePair<string, Func<string, Object>>>();
        static List<Routine> routines = new List<Routine>();
        static List<Object> destroyQueue = new List<Object>();
        static List<Component> waking;
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
        static Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
        static int pendingLevel = -1;

        public static void AddScene(string name, Action builder)
        {
            scenes.RemoveAll(s => s.Key == name);
            scenes.Add(new KeyValuePair<string, Action>(name, builder));
        }

        public static void AddLoader(string prefix, Func<string, Object> loader)
        {
            loaders.RemoveAll(l => l.Key == prefix);
            loaders.Add(new KeyValuePair<string, Func<string, Object>>(prefix, loader));
        }

        internal static Object Load(string path)
        {
            foreach (KeyValuePair<string, Func<string, Object>> loader in loaders)
            {
                if (path.StartsWith(loader.Key))
                {
                    return loader.Value(path);
                }
            }
            return null;
        }

        internal static int SceneIndex(string name)
        {
            int index = scenes.FindIndex(s => s.Key == name);
            if (index < 0)
            {
                Debug.LogError("Level '" + name + "' is not in the build");
            }
            return index;
        }

        internal static void RequestLevel(int index)
        {
            if (index >= 0 && index < scenes.Count)
            {
                pendingLevel = index;
            }
        }

        public static string LevelName
        {
            get { return scenes[loadedLevel].Key; }
        }

        // Starts afresh: no objects, no prefs, time at zero, no input.
        public static void Reset()
        {
            Clear();
            PlayerPrefs.DeleteAll();
            time = 0;
            frameCount = 0;
            Time.timeScale = 1;
            Time.deltaTime = 0;
            touches = new Touch[0];
            acceleration = Vector3.zero;
            keys.Clear();
            quit = false;
            pendingLevel = -1;
        }

        static void Clear()
        {
            foreach (GameObject go in objects)
            {
                go.MarkDestroyed();
            }
            objects.Clear();
            routines.Clear();
            destroyQueue.Clear();
            touching.Clear();
        }

        public static void LoadLevel(string name)
        {
            LoadLevel(SceneIndex(name));
        }

        static void LoadLevel(int index)
        {
            Clear();
            pendingLevel = -1;
            loadedLevel = index;
            waking = new List<Component>();
            scenes[index].Value();
            List<Component> woken = waking;
            waking = null;
            foreach (Component c in woken)
            {
                Send(c, "Awake");
            }
        }

        internal static void Added(Component c)
        {
            if (waking != null)
            {
                waking.Add(c);
            }
            else
            {
                Send(c, "Awake");
            }
        }

        internal static void Destroy(Object obj)
        {
            destroyQueue.Add(obj);
        }

        public static void Frame()
        {
            frameCount++;
            Time.deltaTime = FrameTime * Time.timeScale;
            time += Time.deltaTime;

            // The newest objects get their messages first, as in the engine.
            List<MonoBehaviour> live = new List<MonoBehaviour>();
            for (int i = objects.Count - 1; i >= 0; i--)
            {
                GameObject go = objects[i];
                if (go.active)
                {
                    foreach (Component c in go.components)
                    {
                        MonoBehaviour b = c as MonoBehaviour;
                        if (b != null && b.enabled)
                        {
                            live.Add(b);
                        }
                    }
                }
            }

            foreach (MonoBehaviour b in live)
            {
                if (!b.started && b.gameObject.active && b.enabled && b)
                {
                    b.started = true;
                    Send(b, "Start");
                }
            }
            if (Time.timeScale > 0)
            {
                // FixedUpdate runs exactly once each frame here while timeScale is above zero,
                // unlike Unity, which runs it on its own fixed step, zero or more times a frame.
                SendAll(live, "FixedUpdate");
            }
            SendAll(live, "Update");
            RunRoutines();
            SendAll(live, "LateUpdate");
            Triggers();

            Object[] doomed = destroyQueue.ToArray();
            destroyQueue.Clear();
            foreach (Object obj in doomed)
            {
                obj.DestroyNow();
            }

            if (quit)
            {
                foreach (GameObject go in objects.ToArray())
                {
                    foreach (Component c in go.components.ToArray())
                    {
                        Send(c, "OnApplicationQuit");
                    }
                }
            }
            else if (pendingLevel >= 0)
            {
                LoadLevel(pendingLevel);
            }
        }

        static void SendAll(List<MonoBehaviour> live, string message)
        {
            foreach (MonoBehaviour b in live)
            {
                if (b)
                {
                    Send(b, message);
                }
            }
        }

        internal static MethodInfo Method(Type type, string name, int args)
        {
            MethodInfo found;
            if (!methods.TryGetValue((type, name, args), out found))
            {
                for (Type t = type; t != null && found == null; t = t.BaseType)
                {
                    foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    {
                        if (m.Name == name && m.GetParameters().Length == args)
                        {
                            found = m;
                            break;
                        }
                    }
                }
                methods[(type, name, args)] = found;
            }
            return found;
        }

        internal static void Send(Component c, string message, params object[] args)
        {
            MethodInfo m = c is MonoBehaviour ? Method(c.GetType(), message, args.Length) : null;
            try
            {
                if (m != null)
                {
                    m.Invoke(c, args);
                }
            }
            catch (TargetInvocationException e)
            {
                Debug.LogError(c.GetType().Name + "." + message + ": " + e.InnerException);
            }
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body, string name)
        {
            Routine r = new Routine { owner = owner, body = body, name = name };
            if (body != null && Step(r))
            {
                routines.Add(r);
            }
        }

        internal static void StopRoutines(MonoBehaviour owner, string name)
        {
            routines.RemoveAll(r => r.owner == owner && r.name == name);
        }

        static bool Step(Routine r)
        {
            try
            {
                if (!r.body.MoveNext())
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                Debug.LogError(r.owner.GetType().Name + " coroutine: " + e);
                return false;
            }
            // Only WaitForSeconds delays a coroutine here; any other yielded value resumes it the
            // next frame, unlike Unity, where WaitForFixedUpdate, WaitForEndOfFrame or a yielded
            // Coroutine each wait for their own moment.
            WaitForSeconds wait = r.body.Current as WaitForSeconds;
            r.wakeTime = wait != null ? time + wait.seconds : -1;
            r.wakeFrame = frameCount;
            return true;
        }

        static void RunRoutines()
        {
            foreach (Routine r in routines.ToArray())
            {
                if (!routines.Contains(r))
                {
                    continue;
                }
                if (!r.owner || !r.owner.gameObject.active)
                {
                    routines.Remove(r);
                    continue;
                }
                if (frameCount > r.wakeFrame && time + 1e-5 >= r.wakeTime && !Step(r))
                {
                    routines.Remove(r);
                }
            }
        }

        /// <summary>
        /// Any two overlapping colliders on active objects get OnTriggerEnter and OnTriggerExit
        /// here, one collider per object, and OnTriggerStay is never sent, unlike Unity, which
        /// needs a trigger collider and a rigidbody in the pair and sends OnTriggerStay while they
        /// touch.
        /// </summary>
        static void Triggers()
        {
            List<Collider> colliders = new List<Collider>();
            foreach (GameObject go in objects)
            {
                Collider c = go.GetComponent<Collider>();
                if (go.active && c != null)
                {
                    colliders.Add(c);
                }
            }
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    if (colliders[i].Overlaps(colliders[j]))
                    {
                        now.Add((colliders[i], colliders[j]));
                    }
                }
            }
            foreach ((Collider, Collider) pair in now)
            {
                if (!touching.Contains(pair))
                {
                    Tell(pair, "OnTriggerEnter");
                }
            }
            foreach ((Collider, Collider) pair in touching)
            {
                if (!now.Contains(pair) && pair.Item1 && pair.Item2)
                {
                    Tell(pair, "OnTriggerExit");
                }
            }
            touching = now;
        }

        static void Tell((Collider, Collider) pair, string message)
        {
            foreach (Component c in pair.Item1.gameObject.components.ToArray())
            {
                Send(c, message, pair.Item2);
            }
            foreach (Component c in pair.Item2.gameObject.components.ToArray())
            {
                Send(c, message, pair.Item1);
            }
        }
    }
}
