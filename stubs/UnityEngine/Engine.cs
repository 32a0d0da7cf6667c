// Stand-in for Unity's engine (UnityEngine): the player loop, Time, Screen and Application.
// Engine is host side: example/ and the tests build scenes with it and run frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        private class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int minFrame;
            public double resumeAt;
        }

        private static readonly List<GameObject> s_objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();
        private static readonly List<Routine> s_routines = new List<Routine>();
        private static readonly List<Object> s_toDestroy = new List<Object>();
        private static readonly List<string> s_levelsToLoad = new List<string>();
        private static readonly Dictionary<string, Action> s_levels = new Dictionary<string, Action>();
        private static List<MonoBehaviour> s_building;

        // What the engine prints: logs, sounds, calls to the Java side.
        internal static void Print(string line)
        {
            Console.WriteLine(line);
        }

        public static void RegisterLevel(string name, Action build)
        {
            s_levels[name] = build;
        }

        // Builds objects as a level load does: serialized fields are set by the builder, Awake runs after it.
        public static void Build(Action build)
        {
            if (s_building != null)
            {
                build();
                return;
            }
            List<MonoBehaviour> built = s_building = new List<MonoBehaviour>();
            try
            {
                build();
            }
            finally
            {
                s_building = null;
            }
            foreach (MonoBehaviour behaviour in built)
            {
                Awake(behaviour);
            }
        }

        // One frame: physics, Start, Update, coroutines, OnGUI (Layout, then Repaint), then deferred Destroy and level loads.
        public static void Step()
        {
            Time.Advance();
            Input.BeginFrame();
            Physics.Step(Time.deltaTime);
            foreach (MonoBehaviour behaviour in s_behaviours.ToArray())
            {
                if (!behaviour._started && !behaviour._destroyed)
                {
                    behaviour._started = true;
                    Send(behaviour, "Start", null);
                }
            }
            foreach (MonoBehaviour behaviour in s_behaviours.ToArray())
            {
                if (behaviour._started && !behaviour._destroyed) { Send(behaviour, "Update", null); }
            }
            foreach (Routine routine in s_routines.ToArray())
            {
                if (routine.owner._destroyed) { s_routines.Remove(routine); }
                else if (Time.frameCount >= routine.minFrame && Time.s_time >= routine.resumeAt - 1e-6 && !Advance(routine))
                {
                    s_routines.Remove(routine);
                }
            }
            GUI.s_draws.Clear();
            foreach (EventType type in new[] { EventType.Layout, EventType.Repaint })
            {
                Event.current = new Event { type = type };
                foreach (MonoBehaviour behaviour in s_behaviours.ToArray())
                {
                    if (behaviour._started && !behaviour._destroyed)
                    {
                        GUIUtility.s_angle = 0;
                        Send(behaviour, "OnGUI", null);
                    }
                }
            }
            while (s_toDestroy.Count > 0)
            {
                Object[] pending = s_toDestroy.ToArray();
                s_toDestroy.Clear();
                foreach (Object obj in pending) { DestroyNow(obj); }
            }
            string[] levels = s_levelsToLoad.ToArray();
            s_levelsToLoad.Clear();
            foreach (string level in levels) { Build(s_levels[level]); }
        }

        internal static void LoadLevel(string name)
        {
            s_levelsToLoad.Add(name);
        }

        internal static void Register(GameObject obj)
        {
            s_objects.Add(obj);
        }

        internal static void Added(Component component)
        {
            MonoBehaviour behaviour = component as MonoBehaviour;
            if (behaviour == null || component.gameObject._isPrefab) { return; }
            s_behaviours.Add(behaviour);
            if (s_building != null) { s_building.Add(behaviour); }
            else { Awake(behaviour); }
        }

        private static void Awake(MonoBehaviour behaviour)
        {
            if (behaviour._destroyed) { return; }
            behaviour._awoken = true;
            Send(behaviour, "Awake", null);
        }

        internal static void Destroy(Object obj)
        {
            if (obj != null) { s_toDestroy.Add(obj); }
        }

        private static void DestroyNow(Object obj)
        {
            if (obj._destroyed) { return; }
            GameObject gameObject = obj as GameObject;
            Component component = obj as Component;
            if (gameObject != null)
            {
                foreach (Transform child in gameObject.transform._children.ToArray()) { DestroyNow(child.gameObject); }
                foreach (Component c in gameObject._components.ToArray()) { DestroyNow(c); }
                gameObject.transform.SetParent(null, false);
                gameObject.transform._destroyed = true;
                s_objects.Remove(gameObject);
            }
            else if (component != null)
            {
                component.gameObject._components.Remove(component);
                MonoBehaviour behaviour = component as MonoBehaviour;
                if (behaviour != null)
                {
                    s_behaviours.Remove(behaviour);
                    if (behaviour._awoken) { Send(behaviour, "OnDestroy", null); }
                }
            }
            obj._destroyed = true;
        }

        // The live scene objects of a type: game objects, or components on them.
        internal static List<Object> Live(Type type)
        {
            List<Object> found = new List<Object>();
            foreach (GameObject obj in s_objects)
            {
                if (type.IsInstanceOfType(obj)) { found.Add(obj); }
                foreach (Component component in obj._components)
                {
                    if (type.IsInstanceOfType(component)) { found.Add(component); }
                }
            }
            return found;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine routine = new Routine { owner = owner, body = body };
            if (Advance(routine)) { s_routines.Add(routine); }
            return new Coroutine();
        }

        private static bool Advance(Routine routine)
        {
            if (!routine.body.MoveNext()) { return false; }
            WaitForSeconds wait = routine.body.Current as WaitForSeconds;
            routine.minFrame = Time.frameCount + 1;
            routine.resumeAt = Time.s_time + (wait == null ? 0 : wait._seconds);
            return true;
        }

        // Messages are found by name, private ones too.
        internal static void Send(GameObject target, string message, object arg)
        {
            foreach (Component component in target._components.ToArray())
            {
                if (component is MonoBehaviour) { Send((MonoBehaviour)component, message, arg); }
            }
        }

        private static void Send(MonoBehaviour target, string message, object arg)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type type = target.GetType(); type != typeof(MonoBehaviour); type = type.BaseType)
            {
                MethodInfo method = type.GetMethod(message, flags);
                if (method == null) { continue; }
                try
                {
                    method.Invoke(target, method.GetParameters().Length == 0 ? null : new object[] { arg });
                }
                catch (TargetInvocationException e)
                {
                    Debug.LogError(e.InnerException.ToString());
                }
                return;
            }
        }
    }

    public static class Time
    {
        internal static double s_time;
        private static int s_frameCount;

        public static float timeScale = 1f;

        public static float deltaTime { get; private set; }

        public static int frameCount
        {
            get { return s_frameCount; }
        }

        // A frame is 1/60 s of game time, scaled.
        internal static void Advance()
        {
            s_frameCount++;
            // Unity takes deltaTime from the real time between frames. Here it is always timeScale
            // divided by 60, so a run takes the same course on any machine.
            deltaTime = timeScale / 60f;
            s_time += deltaTime;
        }
    }

    public enum ScreenOrientation
    {
        Portrait = 1,
        PortraitUpsideDown = 2,
        LandscapeLeft = 3,
        LandscapeRight = 4
    }

    public static class Screen
    {
        /// <summary>
        /// Width and height are fixed at 1280 by 768 in this stub. Unity reports the real size of
        /// the device screen or window.
        /// </summary>
        public static int width
        {
            get { return 1280; }
        }

        public static int height
        {
            get { return 768; }
        }

        public static ScreenOrientation orientation = ScreenOrientation.LandscapeLeft;
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0,
        WindowsEditor = 7,
        IPhonePlayer = 8,
        Android = 11,
        LinuxEditor = 16
    }

    public static class Application
    {
        // Set by the host: Android unless it runs as the editor.
        public static RuntimePlatform platform = RuntimePlatform.Android;

        public static bool isEditor
        {
            get { return platform == RuntimePlatform.OSXEditor || platform == RuntimePlatform.WindowsEditor || platform == RuntimePlatform.LinuxEditor; }
        }

        public static void LoadLevelAdditive(string name)
        {
            Engine.LoadLevel(name);
        }
    }
}
