// A plain stand-in for the Unity engine: the frame loop, time, input, scenes and the application.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    /// <summary>
    /// The stand-in's own frame loop, not a Unity class: the host drives it one frame at a time,
    /// registers the scene builders by name and resets it between runs.
    /// </summary>
    public static class Engine
    {
        internal static List<GameObject> objects = new List<GameObject>();
        internal static List<AsyncOperation> loading = new List<AsyncOperation>();
        static List<Routine> routines = new List<Routine>();
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), last = new HashSet<KeyCode>();
        internal static double time;
        static int frame;
        public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        public static string scene;
        public static bool quit;
        public static Vector2 mouse;
        public static string typed = "";
        /// <summary>What the GUI's text field shows this frame; null when OnGUI draws none.</summary>
        public static string textField;

        static Engine() => Reset();

        public static List<GameObject> Live() => objects.Where(g => g.activeInHierarchy).ToList();
        internal static List<T> Live<T>() => Live().SelectMany(g => g.components).OfType<T>().ToList();

        /// <summary>One frame of 1/60 s with these keys held.</summary>
        public static void Frame(params KeyCode[] keys)
        {
            last = held;
            held = new HashSet<KeyCode>(keys);
            frame++;
            // Every frame is a fixed 1/60 s of scaled time, unlike Unity, where deltaTime measures
            // the last real frame.
            Time.deltaTime = Time.timeScale / 60f;
            time += Time.deltaTime;
            loading.ToList().ForEach(op => op.Advance());
            objects.Where(g => g.transform.parent == null).ToList().ForEach(Wake);
            Each("Start", b => !b.started && (b.started = true));
            // No FixedUpdate or LateUpdate is sent, unlike Unity.
            Each("Update", b => b.started);
            foreach (var r in routines.ToList())
                if (r.owner.destroyed || !r.owner.gameObject.activeInHierarchy) routines.Remove(r);
                else if (frame >= r.frame && time >= r.time) Step(r);
            textField = null;
            // OnGUI runs once for each event of the frame: a Layout pass, then the Repaint.
            foreach (var type in new[] { EventType.Layout, EventType.Repaint })
            {
                Event.current = new Event { type = type };
                Each("OnGUI", b => b.started);
            }
            mouse = default;
            typed = "";
        }

        public static void Load(string name)
        {
            objects.ToList().ForEach(Object.Destroy);
            loading.Clear();
            scene = name;
            scenes[name]();
        }

        public static void Reset()
        {
            objects.ToList().ForEach(Object.Destroy);
            loading.Clear();
            routines.Clear();
            Shader.all.Clear();
            held.Clear();
            last.Clear();
            time = frame = 0;
            mouse = default;
            typed = "";
            scene = null;
            quit = false;
            Time.timeScale = 1;
            Random.generator = new System.Random(0);
            Screen.fullScreen = true;
            Screen.SetResolution(1920, 1080, true);
            QualitySettings.masterTextureLimit = QualitySettings.vSyncCount = 0;
            QualitySettings.antiAliasing = 1;
            QualitySettings.SetQualityLevel(0);
            AudioListener.volume = RenderSettings.ambientIntensity = 1;
            RenderSettings.fog = false;
            RenderSettings.skybox = null;
            Cursor.lockState = CursorLockMode.None;
            Cursor.visible = true;
        }

        static void Each(string message, Func<MonoBehaviour, bool> pick)
        {
            foreach (var b in Live<MonoBehaviour>())
                if (!b.destroyed && b.enabled && b.gameObject.activeInHierarchy && pick(b)) Send(b, message);
        }

        // Awake once, and OnEnable each time it becomes active, of the behaviours on an active
        // object and its children.
        internal static void Wake(GameObject g)
        {
            if (!g.activeInHierarchy) return;
            foreach (var b in g.components.OfType<MonoBehaviour>().Where(b => !b.active).ToList())
            {
                var first = !b.woken;
                b.woken = b.active = true;
                if (first) Send(b, "Awake");
                Send(b, "OnEnable");
            }
            g.transform.children.ToList().ForEach(t => Wake(t.gameObject));
        }

        // A deactivated object's behaviours and its children's wake again when it is activated.
        internal static void Sleep(GameObject g)
        {
            g.components.OfType<MonoBehaviour>().ToList().ForEach(b => b.active = false);
            g.transform.children.ForEach(t => Sleep(t.gameObject));
        }

        // A message that throws is written out and the frame goes on, as in Unity.
        internal static void Send(MonoBehaviour b, string message, object value = null)
        {
            var method = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            try { method?.Invoke(b, method.GetParameters().Length == 0 ? null : new[] { value }); }
            catch (TargetInvocationException e) { Console.Error.WriteLine(e.InnerException); }
        }

        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public int frame;
            public double time;
        }

        // Runs a coroutine up to its next yield: null resumes next frame, WaitForSeconds on scaled time.
        internal static void Step(Routine r)
        {
            routines.Remove(r);
            try { if (!r.body.MoveNext()) return; }
            catch (Exception e) { Console.Error.WriteLine(e); return; }
            r.frame = frame + 1;
            // Any other yielded value resumes next frame, unlike Unity, where WaitForEndOfFrame
            // resumes later in the same frame.
            r.time = r.body.Current is WaitForSeconds w ? time + w.seconds : 0;
            routines.Add(r);
        }
    }

    public static class Time
    {
        public static float time => (float)Engine.time;
        public static float deltaTime { get; internal set; }
        public static float fixedDeltaTime => 0.02f;
        public static float timeScale = 1;
    }

    public enum KeyCode { Backspace, Return, Escape, Space, A, D, E, F, P, S, W, UpArrow, DownArrow, RightArrow, LeftArrow, RightShift, LeftShift, LeftAlt, Mouse0 }

    public static class Input
    {
        public static string inputString => Engine.typed;
        public static bool GetKey(KeyCode key) => Engine.held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => GetKey(key) && !Engine.last.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !GetKey(key) && Engine.last.Contains(key);
        /// <summary>
        /// Only "Jump" is mapped here, and other names give false; Unity throws for a button not
        /// set up in its input settings.
        /// </summary>
        public static bool GetButtonDown(string buttonName) => buttonName == "Jump" && GetKeyDown(KeyCode.Space);
        public static bool GetMouseButtonUp(int button) => button == 0 && GetKeyUp(KeyCode.Mouse0);

        /// <summary>
        /// Keyboard axes jump straight to -1, 0 or 1 here, while Unity's GetAxis smooths them over
        /// several frames.
        /// </summary>
        public static float GetAxis(string axisName) => axisName switch
        {
            "Horizontal" => Held(KeyCode.D, KeyCode.RightArrow) - Held(KeyCode.A, KeyCode.LeftArrow),
            "Vertical" => Held(KeyCode.W, KeyCode.UpArrow) - Held(KeyCode.S, KeyCode.DownArrow),
            "Mouse X" => Engine.mouse.x,
            "Mouse Y" => Engine.mouse.y,
            _ => 0
        };

        static float Held(KeyCode a, KeyCode b) => GetKey(a) || GetKey(b) ? 1 : 0;
    }

    public static class Application
    {
        /// <summary>
        /// The folder comes from an environment variable or a relative "persistent" folder, created
        /// on each read, unlike Unity's fixed folder for the application.
        /// </summary>
        public static string persistentDataPath => Directory.CreateDirectory(Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH") ?? "persistent").FullName;
        public static void Quit() => Engine.quit = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class JsonUtility
    {
        /// <summary>
        /// System.Text.Json here also writes public properties and skips private [SerializeField]
        /// fields, unlike Unity's JsonUtility.
        /// </summary>
        public static string ToJson(object obj, bool prettyPrint) => JsonSerializer.Serialize(obj, obj.GetType(), new JsonSerializerOptions { IncludeFields = true, WriteIndented = prettyPrint });
        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, new JsonSerializerOptions { IncludeFields = true });
    }

    public class AsyncOperation
    {
        internal string scene;
        public float progress { get; private set; }
        public bool isDone { get; private set; }
        public bool allowSceneActivation = true;
        public int priority;

        // Progress rises each frame to 0.9; then, once it may, the scene activates.
        internal void Advance()
        {
            if (progress < 0.9f) progress = Math.Min(progress + 0.1f, 0.9f);
            else if (allowSceneActivation)
            {
                progress = 1;
                isDone = true;
                Engine.Load(scene);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            var operation = new AsyncOperation { scene = sceneName };
            Engine.loading.Add(operation);
            return operation;
        }
    }
}
