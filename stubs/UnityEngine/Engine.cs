// A stand-in for the Unity engine: time, input, logging, scenes, and the host's part that Unity's
// player does (running the frames, loading the scenes, the keyboard and mouse).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const float step = 0.02f;
        public static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<(float time, MonoBehaviour target, string methodName)> invokes = new List<(float, MonoBehaviour, string)>();
        // The host registers a builder under each scene name.
        public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string loadedScene { get; private set; }
        internal static string pendingScene;
        public static bool quit { get; internal set; }
        static int frameCount;

        public static void Reset()
        {
            objects.Clear();
            invokes.Clear();
            scenes.Clear();
            loadedScene = pendingScene = null;
            quit = false;
            frameCount = 0;
            Time.time = 0;
            Input.Reset();
            Screen.width = 1920;
            Screen.height = 1080;
        }

        // Awake and Start for new scripts, FixedUpdate and Update for the enabled ones of active
        // objects, the due Invokes, then the scene that was asked for.
        public static void Frame()
        {
            // Each frame here is exactly one FixedUpdate then one Update, a fixed 0.02 s apart,
            // and Time.deltaTime is always that step; Unity runs a varying number of FixedUpdates
            // per frame and gives Update the real frame time.
            Time.time = (float)(++frameCount * (double)step);
            foreach (var behaviour in Behaviours().Where(b => !b.awoken))
            {
                behaviour.awoken = true;
                Call(behaviour, "Awake");
            }
            foreach (var behaviour in Behaviours().Where(b => b.enabled && !b.started))
            {
                behaviour.started = true;
                Call(behaviour, "Start");
            }
            foreach (var methodName in new[] { "FixedUpdate", "Update" })
            {
                foreach (var behaviour in Behaviours())
                {
                    if (behaviour && behaviour.enabled && behaviour.gameObject.activeSelf)
                    {
                        Call(behaviour, methodName);
                    }
                }
            }
            for (int i; (i = invokes.FindIndex(invoke => invoke.time <= Time.time)) >= 0;)
            {
                var (_, target, methodName) = invokes[i];
                invokes.RemoveAt(i);
                if (target)
                {
                    Call(target, methodName);
                }
            }
            if (pendingScene != null)
            {
                string scene = pendingScene;
                pendingScene = null;
                objects.ToList().ForEach(Object.Destroy);
                invokes.Clear();
                scenes[scene]();
                loadedScene = scene;
            }
            Input.EndFrame();
        }

        public static void Run(float seconds)
        {
            for (int i = (int)Math.Round(seconds / step); i > 0; i--)
            {
                Frame();
            }
        }

        static List<MonoBehaviour> Behaviours() => objects.Where(g => g.activeSelf).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

        // Finds the method by name, private ones too, as Unity does.
        internal static void Call(Component target, string methodName, object value = null)
        {
            var method = target.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            method?.Invoke(target, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
        }
    }

    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime => Engine.step;
    }

    public enum KeyCode
    {
        A, D, S, W, Space, LeftArrow, RightArrow, UpArrow, DownArrow, Mouse0
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();
        // Set by the host.
        public static Vector3 mousePosition;

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static bool GetMouseButtonDown(int button) => GetKeyDown(KeyCode.Mouse0 + button);

        public static float GetAxisRaw(string axisName) => axisName == "Horizontal"
            ? Axis(KeyCode.D, KeyCode.RightArrow, KeyCode.A, KeyCode.LeftArrow)
            : Axis(KeyCode.W, KeyCode.UpArrow, KeyCode.S, KeyCode.DownArrow);

        /// <summary>
        /// No smoothing: GetAxis equals GetAxisRaw here, whereas Unity's keyboard axes ease toward
        /// the raw value.
        /// </summary>
        public static float GetAxis(string axisName) => GetAxisRaw(axisName);

        static float Axis(KeyCode positive, KeyCode positiveArrow, KeyCode negative, KeyCode negativeArrow) =>
            (GetKey(positive) || GetKey(positiveArrow) ? 1 : 0) - (GetKey(negative) || GetKey(negativeArrow) ? 1 : 0);

        // The host's keyboard and mouse: a key's down and up last one frame.
        public static void Press(KeyCode key)
        {
            if (held.Add(key))
            {
                down.Add(key);
            }
        }

        public static void Release(KeyCode key)
        {
            if (held.Remove(key))
            {
                up.Add(key);
            }
        }

        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
        }

        internal static void Reset()
        {
            held.Clear();
            EndFrame();
            mousePosition = new Vector3();
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
    }

    public static class Application
    {
        /// <summary>
        /// Only sets a flag, and frames go on running; Unity's Quit ends the player.
        /// </summary>
        public static void Quit() => Engine.quit = true;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Takes effect at the end of the frame. A scene with no builder is left out of the build.
        public static void LoadScene(string sceneName)
        {
            if (Engine.scenes.ContainsKey(sceneName))
            {
                Engine.pendingScene = sceneName;
            }
            else
            {
                Debug.LogError($"Scene '{sceneName}' couldn't be loaded because it has not been added to the build settings");
            }
        }
    }
}
