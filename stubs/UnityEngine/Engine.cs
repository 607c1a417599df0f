// Stand-in for the Unity engine's player loop, coroutines, scene loading, time, input, screen and log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// The deterministic frame loop: each frame is 1/60 s long.
    /// </summary>
    internal static class Engine
    {
        /// <summary>
        /// Each frame is this long in real time too, so realtimeSinceStartup advances by exactly
        /// this step rather than by the wall clock, unlike in Unity.
        /// </summary>
        internal const float FRAME_TIME = 1.0f / 60.0f;

        /// <summary>
        /// True while a scene is built, when Awake waits until every object and field is set.
        /// </summary>
        internal static bool building;

        private static readonly Dictionary<Tuple<Type, string>, MethodInfo> _methods =
            new Dictionary<Tuple<Type, string>, MethodInfo>();

        internal static object Invoke(Component component, string name, object value = null)
        {
            Tuple<Type, string> key = Tuple.Create(component.GetType(), name);
            MethodInfo method;
            if (!_methods.TryGetValue(key, out method))
            {
                for (Type type = key.Item1; method == null && type != null; type = type.BaseType)
                {
                    method = type.GetMethod(name, BindingFlags.Instance | BindingFlags.Public |
                                                  BindingFlags.NonPublic | BindingFlags.DeclaredOnly);
                }
                _methods[key] = method;
            }
            if (method == null)
            {
                return null;
            }
            return method.Invoke(component, method.GetParameters().Length == 0 ? null : new[] { value });
        }

        internal static void Awake(GameObject gameObject)
        {
            if (building || !gameObject.active)
            {
                return;
            }
            foreach (MonoBehaviour behaviour in gameObject.components.OfType<MonoBehaviour>().ToArray())
            {
                if (!behaviour.awoken)
                {
                    behaviour.awoken = true;
                    Invoke(behaviour, "Awake");
                }
            }
        }

        /// <summary>
        /// Unlike Unity, which runs FixedUpdate on its own fixed time step before Update, zero or
        /// several times a frame, this stub calls it exactly once per frame, after LateUpdate.
        /// </summary>
        internal static void Frame()
        {
            Time.frameCount++;
            Time.deltaTime = FRAME_TIME * Time.timeScale;
            Time.time += Time.deltaTime;
            Time.realtimeSinceStartup += FRAME_TIME;

            MonoBehaviour[] behaviours = Behaviours();
            foreach (MonoBehaviour behaviour in behaviours.Where(Runs))
            {
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    IEnumerator routine = Invoke(behaviour, "Start") as IEnumerator;
                    if (routine != null)
                    {
                        behaviour.StartCoroutine(routine);
                    }
                }
                if (Runs(behaviour))
                {
                    Invoke(behaviour, "Update");
                }
            }
            foreach (MonoBehaviour behaviour in behaviours)
            {
                if (!behaviour.destroyed && behaviour.gameObject.active)
                {
                    foreach (Coroutine coroutine in behaviour.coroutines.ToArray())
                    {
                        coroutine.Step();
                    }
                }
                behaviour.coroutines.RemoveAll(c => c.done);
            }
            behaviours.Where(Runs).ToList().ForEach(b => Invoke(b, "LateUpdate"));
            behaviours.Where(Runs).ToList().ForEach(b => Invoke(b, "FixedUpdate"));
            Application.FinishLoad();
        }

        /// <summary>
        /// Every behaviour of every object, copied so that the callers may add or destroy some.
        /// </summary>
        internal static MonoBehaviour[] Behaviours()
        {
            return GameObject.All.SelectMany(g => g.components).OfType<MonoBehaviour>().ToArray();
        }

        internal static bool Runs(MonoBehaviour behaviour)
        {
            return !behaviour.destroyed && behaviour.enabled && behaviour.gameObject.active;
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    public sealed class AsyncOperation : YieldInstruction
    {
        internal float readyTime;

        public bool isDone { get; internal set; }
    }

    public sealed class Coroutine : YieldInstruction
    {
        private readonly IEnumerator _routine;
        private bool _running;
        private object _wait;
        private int _frame;
        private float _until;
        internal bool done;

        internal Coroutine(IEnumerator routine)
        {
            _routine = routine;
        }

        internal void Step()
        {
            if (done || (_running && !Ready()))
            {
                return;
            }
            _running = true;
            if (!_routine.MoveNext())
            {
                done = true;
                return;
            }
            _wait = _routine.Current;
            _frame = Time.frameCount;
            WaitForSeconds wait = _wait as WaitForSeconds;
            if (wait != null)
            {
                _until = Time.time + wait.seconds;
            }
        }

        private bool Ready()
        {
            if (Time.frameCount == _frame)
            {
                return false;
            }
            if (_wait is Coroutine)
            {
                return ((Coroutine)_wait).done;
            }
            if (_wait is AsyncOperation)
            {
                return ((AsyncOperation)_wait).isDone;
            }
            return !(_wait is WaitForSeconds) || Time.time >= _until;
        }
    }

    public enum RuntimePlatform
    {
        LinuxPlayer,
        WindowsPlayer,
        Android
    }

    public static class Application
    {
        /// <summary>
        /// An asynchronous load reads the scene from disk for this long before it is built.
        /// </summary>
        private const float ASYNC_LOAD_TIME = 2.0f;

        private static string _pendingLevel;
        private static AsyncOperation _pendingOperation;

        public static string loadedLevelName { get; private set; }

        /// <summary>
        /// The folder named by the GAME_DATA_PATH setting, else one under the user's local data.
        /// </summary>
        public static string persistentDataPath
        {
            get
            {
                // Unity builds this path from the company and product names and reads no
                // environment setting.
                return Environment.GetEnvironmentVariable("GAME_DATA_PATH") ??
                       Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ParticleGame");
            }
        }

        /// <summary>
        /// The platform named by the GAME_PLATFORM setting (LinuxPlayer, WindowsPlayer, Android).
        /// </summary>
        public static RuntimePlatform platform
        {
            get
            {
                // An unset or unknown setting leaves the enum's default, LinuxPlayer, whereas
                // Unity reports the platform that is actually running.
                RuntimePlatform platform;
                Enum.TryParse(Environment.GetEnvironmentVariable("GAME_PLATFORM"), out platform);
                return platform;
            }
        }

        public static void LoadLevel(string name)
        {
            _pendingLevel = name;
            _pendingOperation = null;
        }

        public static AsyncOperation LoadLevelAsync(string name)
        {
            _pendingLevel = name;
            _pendingOperation = new AsyncOperation { readyTime = Time.realtimeSinceStartup + ASYNC_LOAD_TIME };
            return _pendingOperation;
        }

        /// <summary>
        /// At the end of a frame: ends the scene's objects, but those kept on load, and builds the
        /// pending scene through the player's scene table.
        /// </summary>
        internal static void FinishLoad()
        {
            string name = _pendingLevel;
            if (name == null || (_pendingOperation != null && Time.realtimeSinceStartup < _pendingOperation.readyTime))
            {
                return;
            }
            _pendingLevel = null;
            foreach (GameObject gameObject in GameObject.All.ToArray())
            {
                Transform root = gameObject.transform;
                while (root.parent != null)
                {
                    root = root.parent;
                }
                if (!root.gameObject.keptOnLoad)
                {
                    Object.Destroy(gameObject);
                }
            }

            Action build;
            if (!Scenes.Table.TryGetValue(name, out build))
            {
                Debug.Log("There is no scene named " + name + ".");
                return;
            }
            Engine.building = true;
            build();
            Engine.building = false;
            loadedLevelName = name;
            Debug.Log("[scene " + name + "]");
            foreach (GameObject gameObject in GameObject.All.ToArray())
            {
                Engine.Awake(gameObject);
            }
            if (_pendingOperation != null)
            {
                _pendingOperation.isDone = true;
            }
        }
    }

    public static class Time
    {
        public static float timeScale = 1.0f;

        public static float deltaTime { get; internal set; }

        public static float time { get; internal set; }

        public static float realtimeSinceStartup { get; internal set; }

        public static int frameCount { get; internal set; }
    }

    /// <summary>
    /// Only these few keys exist here, and their numbers differ from the values of Unity's KeyCode.
    /// </summary>
    public enum KeyCode
    {
        R,
        Escape,
        Menu,
        Alpha1,
        Alpha2,
        Alpha3,
        Alpha4,
        Alpha5
    }

    /// <summary>
    /// What the player's commands set for the current frame.
    /// </summary>
    public static class Input
    {
        internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
        internal static readonly bool[] mouseDown = new bool[3];
        internal static readonly bool[] mouseHeld = new bool[3];
        internal static readonly bool[] mouseUp = new bool[3];
        internal static string[] joystickNames = new string[0];
        internal static readonly HashSet<int> joystickButtons = new HashSet<int>();
        internal static readonly float[] joystickAxes = new float[8];

        public static Vector3 mousePosition { get; internal set; }

        public static bool GetKeyDown(KeyCode key)
        {
            return keysDown.Contains(key);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return mouseDown[button];
        }

        public static bool GetMouseButtonUp(int button)
        {
            return mouseUp[button];
        }

        public static bool GetMouseButton(int button)
        {
            return mouseHeld[button];
        }

        public static string[] GetJoystickNames()
        {
            return joystickNames;
        }
    }

    public static class Screen
    {
        public static int width
        {
            // The size is fixed at 1920 by 1080, unlike Unity, which reports the real screen or
            // window size.
            get { return 1920; }
        }

        public static int height
        {
            get { return 1080; }
        }
    }

    public static class Debug
    {
        /// <summary>
        /// This stub prints to standard output, where Unity writes to its player log and console.
        /// </summary>
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }
}
