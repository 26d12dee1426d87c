// Stand-in for the Unity engine's player loop and services (Time, Debug, Application, PlayerPrefs,
// Resources): only what src/, the host and the tests call. Engine is the stand-in's own entry point:
// the host and the tests run frames, make prefabs and reset the engine through it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour owner, string method, float time)> invokes = new List<(MonoBehaviour, string, float)>();
        internal static readonly List<(Object obj, float time)> delayed = new List<(Object, float)>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static GameObject prefabs;
        static int frame_count;

        // One frame: Start, FixedUpdate and collisions while time runs, Update, Invoke, coroutines,
        // LateUpdate, delayed Destroy, then scene loads.
        public static void Frame(float seconds = 0.02f)
        {
            frame_count++;
            Time.deltaTime = seconds * Time.timeScale;
            Time.time += Time.deltaTime;
            run("Start", true);
            if (Time.timeScale > 0) {
                run("FixedUpdate", false);
                Physics.step();
            }
            run("Update", false);
            foreach (var due in invokes.Where(i => i.time <= Time.time).ToList()) {
                invokes.Remove(due);
                if (due.owner) {
                    due.owner.call(due.method, null);
                }
            }
            foreach (var coroutine in coroutines.ToList()) {
                if (!coroutine.owner || !coroutine.owner.gameObject.activeInHierarchy) {
                    coroutines.Remove(coroutine);
                } else if (coroutine.frame < frame_count && coroutine.wake <= Time.time && !step(coroutine)) {
                    coroutines.Remove(coroutine);
                }
            }
            run("LateUpdate", false);
            foreach (var due in delayed.Where(d => d.time <= Time.time).ToList()) {
                delayed.Remove(due);
                Object.Destroy(due.obj);
            }
            foreach (var load in loads.ToList()) {
                load.advance();
            }
        }

        // A prefab sits under an inactive holder: it gets no messages, Find misses it, and
        // Instantiate copies it.
        public static GameObject Prefab(string name)
        {
            if (!prefabs) {
                prefabs = new GameObject("prefabs");
                prefabs.SetActive(false);
            }
            var prefab = new GameObject(name);
            prefab.transform.SetParent(prefabs.transform);
            return prefab;
        }

        // An empty scene and a clock at zero running at timeScale 1.
        public static void Reset()
        {
            clear();
            coroutines.Clear();
            invokes.Clear();
            delayed.Clear();
            loads.Clear();
            Physics.touching.Clear();
            Time.time = 0;
            Time.timeScale = 1;
        }

        internal static void clear()
        {
            foreach (var obj in objects.ToList()) {
                Object.Destroy(obj);
            }
        }

        // Start goes to each awake script that has not started; the other messages to those that have.
        static void run(string message, bool starting)
        {
            var behaviours = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();
            foreach (var behaviour in behaviours) {
                if (behaviour.gameObject.activeInHierarchy && behaviour.awoken && behaviour.started != starting) {
                    behaviour.started = true;
                    behaviour.call(message, null);
                }
            }
        }

        internal static void wake(MonoBehaviour behaviour)
        {
            if (!behaviour.awoken) {
                behaviour.awoken = true;
                behaviour.call("Awake", null);
            }
            behaviour.call("OnEnable", null);
        }

        // Sends Awake and OnEnable, or OnDisable, through an object and its active children.
        internal static void activate(GameObject obj, bool enabled)
        {
            foreach (var behaviour in obj.components.OfType<MonoBehaviour>().ToList()) {
                if (enabled) {
                    wake(behaviour);
                } else {
                    behaviour.call("OnDisable", null);
                }
            }
            foreach (var child in obj.transform.children.ToList()) {
                if (child.gameObject.activeSelf) {
                    activate(child.gameObject, enabled);
                }
            }
        }

        internal static GameObject copy(GameObject original, Vector3? position, Quaternion? rotation)
        {
            var obj = copy(original, (Transform)null);
            obj.transform.position = position ?? obj.transform.position;
            obj.transform.rotation = rotation ?? obj.transform.rotation;
            obj.SetActive(original.activeSelf);
            return obj;
        }

        // The copy's root stays inactive until it is placed, so its Awake sees its final position.
        static GameObject copy(GameObject original, Transform parent)
        {
            var obj = new GameObject(parent == null ? original.name + "(Clone)" : original.name) { tag = original.tag, layer = original.layer };
            obj.SetActive(parent != null && original.activeSelf);
            obj.transform.SetParent(parent);
            obj.transform.position = original.transform.position;
            obj.transform.rotation = original.transform.rotation;
            obj.components.AddRange(original.components.Where(c => !(c is Transform)).Select(c => c.copy_to(obj)));
            foreach (var child in original.transform.children) {
                copy(child.gameObject, obj.transform);
            }
            return obj;
        }

        // Runs a coroutine to its next yield; false once it has finished.
        internal static bool step(Coroutine coroutine)
        {
            try {
                if (!coroutine.routine.MoveNext()) {
                    return false;
                }
            } catch (Exception e) {
                Debug.LogException(e);
                return false;
            }
            coroutine.frame = frame_count;
            coroutine.wake = coroutine.routine.Current is WaitForSeconds wait ? Time.time + wait.seconds : 0;
            return true;
        }
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Console.WriteLine("Exception: " + exception);
    }

    public static class Application
    {
        public static void OpenURL(string url) => Debug.Log("Opening URL " + url);
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static string GetString(string key) => values.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetInt(string key, int value) => values[key] = value;
        public static void SetFloat(string key, float value) => values[key] = value;
        public static void SetString(string key, string value) => values[key] = value;
        public static void DeleteAll() => values.Clear();
    }

    public static class Resources
    {
        // A name with a file under Resources beside the program loads as an empty prefab.
        public static Object Load(string path)
        {
            var folder = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            bool found = Directory.Exists(folder) && Directory.GetFiles(folder, Path.GetFileName(path) + ".*").Length > 0;
            return found ? Engine.Prefab(Path.GetFileName(path)) : null;
        }
    }

    public sealed class AsyncOperation
    {
        internal string scene;
        int steps;

        public bool allowSceneActivation = true;
        public bool isDone { get; private set; }
        public float progress { get; private set; }

        // Loading rises a tenth a frame and holds at exactly 0.9 until activation is allowed.
        internal void advance()
        {
            steps = Math.Min(steps + 1, 9);
            progress = steps / 10f;
            if (steps == 9 && allowSceneActivation) {
                Engine.loads.Remove(this);
                SceneManager.LoadScene(scene);
                progress = 1;
                isDone = true;
            }
        }
    }
}
