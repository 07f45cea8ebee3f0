// Stand-in for the Unity 4 engine's player loop, coroutines, scene loading and Application:
// Engine is the host's one entry (Unity has no public word for it).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine {

    public static class Engine {
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        private static int frame;

        /// <summary>Builds the named scene; scene files are not written, so the host sets this.</summary>
        public static Action<string> SceneBuilder;

        /// <summary>Raised by Application.Quit.</summary>
        public static bool QuitRequested { get; internal set; }

        /// <summary>One frame: Start for new behaviours, Update, due coroutines, LateUpdate, loads.</summary>
        public static void Frame(float seconds) {
            frame++;
            Time.deltaTime = seconds;
            Time.time += seconds;
            MonoBehaviour[] list = behaviours.ToArray();
            foreach (MonoBehaviour b in list) {
                if (!b.destroyed && b.enabled && !b.started) {
                    b.started = true;
                    b.Call("Start", null);
                }
            }
            foreach (MonoBehaviour b in list) {
                if (!b.destroyed && b.enabled && b.started) b.Call("Update", null);
            }
            foreach (Coroutine c in coroutines.ToArray()) {
                if (!c.done && c.frame != frame && c.Due()) Step(c);
            }
            coroutines.RemoveAll(c => c.done);
            foreach (MonoBehaviour b in list) {
                if (!b.destroyed && b.enabled && b.started) b.Call("LateUpdate", null);
            }
            foreach (AsyncOperation op in loads.ToArray()) op.Advance();
        }

        internal static Coroutine Run(MonoBehaviour owner, IEnumerator routine) {
            Coroutine c = new Coroutine { owner = owner, routine = routine };
            coroutines.Add(c);
            Step(c);
            return c;
        }

        private static void Step(Coroutine c) {
            c.frame = frame;
            if (c.done || c.owner.destroyed || !c.routine.MoveNext()) {
                c.done = true;
                return;
            }
            c.wait = c.routine.Current;
            WaitForSeconds w = c.wait as WaitForSeconds;
            if (w != null) w.until = Time.time + w.seconds;
        }

        internal static AsyncOperation StartLoad(string level, bool additive) {
            AsyncOperation op = new AsyncOperation { level = level, additive = additive };
            loads.Add(op);
            return op;
        }

        // A plain load destroys every object not kept by DontDestroyOnLoad; both build the scene.
        internal static void Load(string level, bool additive) {
            if (!additive) {
                foreach (GameObject go in GameObject.all.ToArray()) {
                    if (!go.kept && go.transform.parent == null) go.DestroyNow();
                }
                Application.loadedLevelName = level;
            }
            if (SceneBuilder != null) SceneBuilder(level);
        }
    }

    public sealed class Coroutine {
        internal MonoBehaviour owner;
        internal IEnumerator routine;
        internal object wait;
        internal bool done;
        internal int frame;

        // null or a number waits a frame; WaitForSeconds, a Coroutine or an AsyncOperation until it is over.
        internal bool Due() {
            WaitForSeconds w = wait as WaitForSeconds;
            if (w != null) return Time.time >= w.until - 0.0001f;
            Coroutine inner = wait as Coroutine;
            if (inner != null) return inner.done;
            AsyncOperation op = wait as AsyncOperation;
            return op == null || op.isDone;
        }
    }

    public class WaitForSeconds {
        internal float seconds;
        internal float until;

        public WaitForSeconds(float seconds) {
            this.seconds = seconds;
        }
    }

    public class AsyncOperation {
        internal string level;
        internal bool additive;

        public bool isDone { get; private set; }
        public float progress { get; internal set; }

        // Progress rises over three frames, then the level loads.
        internal void Advance() {
            // Progress grows by a fixed 0.3 per call, one call a frame, and the level loads on the
            // first call after it reaches 0.9, unlike Unity, where progress follows the real
            // loading work.
            if (progress < 0.9f) {
                progress += 0.3f;
                return;
            }
            Engine.loads.Remove(this);
            progress = 1f;
            isDone = true;
            Engine.Load(level, additive);
        }
    }

    public static class Application {
        public static string loadedLevelName { get; internal set; }
        /// <summary>
        /// The system temp folder, unlike Unity, where this is a folder the application keeps
        /// between runs.
        /// </summary>
        public static string persistentDataPath = Path.GetTempPath();

        // Like Unity's, the load takes place at the end of the next frame.
        public static void LoadLevel(string name) { Engine.StartLoad(name, false).progress = 0.9f; }
        public static AsyncOperation LoadLevelAsync(string name) { return Engine.StartLoad(name, false); }
        public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Engine.StartLoad(name, true); }
        /// <summary>
        /// Only raises a flag for the host, unlike Unity, where a built player closes.
        /// </summary>
        public static void Quit() { Engine.QuitRequested = true; }
    }

    public static class Time {
        public static float deltaTime { get; internal set; }
        public static float time { get; internal set; }
    }

    public static class Resources {
        // A TextAsset from Resources/<path>.txt beside the program, or null.
        public static Object Load(string path) {
            // Only text files can be found, unlike Unity, which loads any kind of asset from the
            // build's Resources folders.
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".txt");
            return File.Exists(file) ? new TextAsset { text = File.ReadAllText(file) } : null;
        }
    }

    public static class Debug {
        public static void Log(object message) { Console.WriteLine(message); }
        public static void LogWarning(object message) { Console.WriteLine("Warning: " + message); }
        public static void LogError(object message) { Console.WriteLine("Error: " + message); }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute {
        internal Type type;

        public RequireComponent(Type type) {
            this.type = type;
        }
    }
}
