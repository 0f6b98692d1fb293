// Stand-in for the Unity engine (not the engine itself): the frame loop, coroutines, time, input,
// scene loading and asset loading, with the host-side calls that the start and the tests use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    /// <summary> The engine's part: runs frames, loads scenes and passes on keys, mouse and clicks. </summary>
    public static class Host
    {
        internal static readonly List<GameObject> roots = new List<GameObject>();
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal static readonly List<(MonoBehaviour target, MethodInfo method, double at)> invokes = new List<(MonoBehaviour, MethodInfo, double)>();
        internal static double now;
        internal static long frame;
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        static readonly List<MonoBehaviour> awaitingAwake = new List<MonoBehaviour>();
        static string requestedScene;
        static bool loading;

        public static string SceneName { get; private set; }
        public static IEnumerable<GameObject> Roots => roots.ToArray();
        public static string AssetsFolder { get; set; } = FindAssets();

        public static void RegisterScene(string name, Action build) => scenes[name] = build;

        /// <summary> Loads a scene at once (the engine's first scene). </summary>
        public static void LoadScene(string name)
        {
            if (!scenes.ContainsKey(name)) { RequestScene(name); return; }
            foreach (var go in roots.ToArray())
                if (!go.kept) Destroy(go);
            behaviours.RemoveAll(b => b.destroyed);
            loading = true;
            scenes[name]();
            loading = false;
            SceneName = name;
            foreach (var b in awaitingAwake.ToArray()) CallAwake(b);
            awaitingAwake.Clear();
        }

        internal static void RequestScene(string name)
        {
            if (scenes.ContainsKey(name)) requestedScene = name;
            else Console.Error.WriteLine($"Scene '{name}' couldn't be loaded because it has not been added to the build settings.");
        }

        /// <summary> Runs one frame: Start, Update, Invoke, coroutines, then a requested scene load. </summary>
        public static void Step()
        {
            now += Time.deltaTime;
            frame++;
            Input.BeginFrame();
            for (int i = 0; i < behaviours.Count; i++)
            {
                var b = behaviours[i];
                if (b.destroyed || !IsActive(b)) continue;
                if (!b.awoken) CallAwake(b);
                if (!b.started) { b.started = true; Call(b, "Start"); }
            }
            foreach (var b in behaviours.ToArray())
                if (!b.destroyed && b.started && IsActive(b)) Call(b, "Update");
            foreach (var inv in invokes.Where(x => x.at <= now + 1e-6).ToArray())
            {
                invokes.Remove(inv);
                if (!inv.target.destroyed) Run(() => inv.method.Invoke(inv.target, null));
            }
            foreach (var c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { c.done = true; continue; }
                if (c.lastFrame != frame && now + 1e-6 >= c.resumeAt) c.Advance();
            }
            coroutines.RemoveAll(c => c.done);
            Input.EndFrame();
            if (requestedScene != null)
            {
                var name = requestedScene;
                requestedScene = null;
                LoadScene(name);
            }
        }

        public static void Run(float seconds)
        {
            for (int i = 0; i < Math.Round(seconds / Time.deltaTime); i++) Step();
        }

        /// <summary> Clears the whole world: every object reads as destroyed afterwards. </summary>
        public static void Reset()
        {
            foreach (var go in roots.ToArray()) Destroy(go);
            foreach (var b in behaviours) b.destroyed = true;
            roots.Clear(); behaviours.Clear(); coroutines.Clear(); invokes.Clear(); awaitingAwake.Clear();
            requestedScene = null; SceneName = null; now = 0; frame = 0;
            Input.Clear();
            Cursor.visible = true;
            Cursor.lockState = CursorLockMode.None;
        }

        public static void Press(KeyCode key) => Input.Press(key);
        public static void Release(KeyCode key) => Input.Release(key);
        public static void MoveMouse(float x, float y) => Input.mousePosition = new Vector3(x, y, 0);

        /// <summary> The object of that name that is active in hierarchy, or null. </summary>
        public static GameObject Find(string name) => All().FirstOrDefault(go => go.name == name && go.activeInHierarchy);

        public static IEnumerable<GameObject> All()
        {
            var stack = new Stack<Transform>(roots.Select(r => r.transform).Reverse());
            while (stack.Count > 0)
            {
                var t = stack.Pop();
                yield return t.gameObject;
                for (int i = t.children.Count - 1; i >= 0; i--) stack.Push(t.children[i]);
            }
        }

        /// <summary> A click on the object reaches every click handler on it, if it is active. </summary>
        public static bool Click(GameObject go) => Send<IPointerClickHandler>(go, (h, e) => h.OnPointerClick(e));
        public static bool Enter(GameObject go) => Send<IPointerEnterHandler>(go, (h, e) => h.OnPointerEnter(e));
        public static bool Exit(GameObject go) => Send<IPointerExitHandler>(go, (h, e) => h.OnPointerExit(e));

        static bool Send<T>(GameObject go, Action<T, PointerEventData> send)
        {
            if (go == null || !go.activeInHierarchy) return false;
            var data = new PointerEventData { selectedObject = go };
            foreach (var handler in go.GetComponents<T>()) Run(() => send(handler, data));
            return true;
        }

        internal static void Added(MonoBehaviour b)
        {
            behaviours.Add(b);
            if (loading) awaitingAwake.Add(b);
            else if (b.gameObject.activeInHierarchy) CallAwake(b);
        }

        static void CallAwake(MonoBehaviour b)
        {
            if (b.awoken || b.destroyed || !b.gameObject.activeInHierarchy) return;
            b.awoken = true;
            Call(b, "Awake");
        }

        static bool IsActive(MonoBehaviour b) => b.enabled && b.gameObject.activeInHierarchy;

        static void Call(MonoBehaviour b, string name)
        {
            var method = FindMethod(b.GetType(), name);
            if (method == null || method.GetParameters().Length != 0) return;
            Run(() =>
            {
                var result = method.Invoke(b, null);
                if (result is IEnumerator routine) b.StartCoroutine(routine);
            });
        }

        static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo FindMethod(Type type, string name)
        {
            if (!methods.TryGetValue((type, name), out var found)) methods[(type, name)] = found = LookUp(type, name);
            return found;
        }

        static MethodInfo LookUp(Type type, string name)
        {
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var m = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m != null) return m;
            }
            return null;
        }

        // As in the engine, an exception in a script is logged and the frame goes on.
        internal static void Run(Action action)
        {
            try { action(); }
            catch (Exception e) { Debug.LogException(e is TargetInvocationException t ? t.InnerException : e); }
        }

        internal static void Destroy(Object obj)
        {
            if (obj is GameObject go)
            {
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                else roots.Remove(go);
                MarkDestroyed(go);
            }
            else if (obj is Component c)
            {
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else if (obj != null) obj.destroyed = true;
        }

        static void MarkDestroyed(GameObject go)
        {
            go.destroyed = true;
            foreach (var c in go.components) c.destroyed = true;
            foreach (var child in go.transform.children) MarkDestroyed(child.gameObject);
        }

        static string FindAssets()
        {
            for (var dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
                if (Directory.Exists(Path.Combine(dir.FullName, "Assets"))) return Path.Combine(dir.FullName, "Assets");
            return Path.Combine(Directory.GetCurrentDirectory(), "Assets");
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal double resumeAt;
        internal long lastFrame = -1;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }

        // Runs to the next yield. A yielded enumerator runs nested at once; the outer one goes on
        // in the same frame when it ends.
        internal void Advance()
        {
            lastFrame = Host.frame;
            while (!done)
            {
                var top = stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e)
                {
                    // As in the engine, an exception ends the whole coroutine.
                    Debug.LogException(e);
                    done = true;
                    return;
                }
                if (!more)
                {
                    stack.Pop();
                    if (stack.Count == 0) done = true;
                    continue;
                }
                switch (top.Current)
                {
                    case WaitForSeconds wait: resumeAt = Host.now + wait.seconds; return;
                    case IEnumerator nested: stack.Push(nested); continue;
                    default: resumeAt = 0; return;
                }
            }
        }
    }

    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitUntil : IEnumerator
    {
        readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public object Current => null;
        public bool MoveNext() => !predicate();
        public void Reset() { }
    }

    public static class Time
    {
        /// <summary>
        /// deltaTime is fixed at 1/60 second in this stub, unlike Unity, where it is the measured
        /// length of the last frame.
        /// </summary>
        public static float deltaTime => 1f / 60f;
    }

    /// <summary>
    /// Only nine keys exist in this stub, numbered from zero, unlike Unity's KeyCode, whose members
    /// carry their own fixed values.
    /// </summary>
    public enum KeyCode { Backspace, Return, Space, E, Q, W, X, RightArrow, LeftArrow }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), pressed = new HashSet<KeyCode>(), down = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKey(KeyCode key) => held.Contains(key);

        internal static void Press(KeyCode key) { if (held.Add(key)) pressed.Add(key); }
        internal static void Release(KeyCode key) => held.Remove(key);
        internal static void BeginFrame() { down.UnionWith(pressed); pressed.Clear(); }
        internal static void EndFrame() => down.Clear();
        internal static void Clear() { held.Clear(); pressed.Clear(); down.Clear(); mousePosition = default; }
    }

    public enum CursorLockMode { None, Locked, Confined }

    public static class Cursor
    {
        public static bool visible { get; set; } = true;
        public static CursorLockMode lockState { get; set; }
    }

    public static class Debug
    {
        /// <summary>
        /// All three write to standard error in this stub, so a test can read them by swapping
        /// Console.Error, unlike Unity, which sends them to its console and log file.
        /// </summary>
        public static void Log(object message) => Console.Error.WriteLine(message);
        public static void LogError(object message) => Console.Error.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Console.Error.WriteLine("Exception: " + exception);
    }

    public class Sprite : Object { }
    public class Texture : Object { }

    public class RenderTexture : Texture
    {
        /// <summary>
        /// Width, height and depth are ignored in this stub, unlike Unity, whose RenderTexture is
        /// created with that size and depth buffer.
        /// </summary>
        public RenderTexture(int width, int height, int depth) { }
    }

    public class TextAsset : Object
    {
        public string text { get; }
        public TextAsset(string text) { this.text = text; }
    }

    public class Camera : Behaviour { }

    public static class Resources
    {
        /// <summary> The file under Assets/Resources with that name and any extension, or null. </summary>
        public static T Load<T>(string path) where T : Object
        {
            var folder = Path.Combine(Host.AssetsFolder, "Resources", Path.GetDirectoryName(path) ?? "");
            var file = Directory.Exists(folder) ? Directory.GetFiles(folder, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
            // Except for a TextAsset, which holds the file's text, the result is an empty object
            // that carries only the file's name, unlike Unity, which loads the asset's content.
            return file == null ? null : AssetFile.Load<T>(file);
        }
    }

    internal static class AssetFile
    {
        internal static T Load<T>(string file) where T : Object
        {
            var asset = typeof(T) == typeof(TextAsset) ? new TextAsset(File.ReadAllText(file)) : (Object)Activator.CreateInstance(typeof(T));
            asset.name = Path.GetFileNameWithoutExtension(file);
            return (T)asset;
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary> Loads the scene at the end of the frame; a name not in the scene list is reported. </summary>
        public static void LoadScene(string sceneName) => Host.RequestScene(sceneName);
    }
}

namespace UnityEngine.ResourceManagement.AsyncOperations
{
    public enum AsyncOperationStatus { None, Succeeded, Failed }

    public class AsyncOperationHandle<TObject> : System.Collections.IEnumerator
    {
        public AsyncOperationStatus Status { get; internal set; }
        public TObject Result { get; internal set; }

        /// <summary> Loading ends at once, so a handler added afterwards is called straight away. </summary>
        public event Action<AsyncOperationHandle<TObject>> Completed { add => value(this); remove { } }

        public object Current => null;
        public bool MoveNext() => false;
        public void Reset() { }
    }
}

namespace UnityEngine.AddressableAssets
{
    using UnityEngine.ResourceManagement.AsyncOperations;

    public class AssetReference
    {
        internal readonly string address;
        public AssetReference(string guid) { address = guid; }
        public override string ToString() => "[" + address + "]";
    }

    public static class Addressables
    {
        /// <summary> The file at the reference's address under Assets; a missing file gives a failed handle. </summary>
        public static AsyncOperationHandle<TObject> LoadAssetAsync<TObject>(AssetReference reference) where TObject : Object
        {
            // The string given to AssetReference is used as a path under Assets in this stub,
            // unlike Addressables, which resolves the reference's GUID through its catalog.
            var file = Path.Combine(Host.AssetsFolder, reference?.address ?? "");
            return File.Exists(file)
                ? new AsyncOperationHandle<TObject> { Status = AsyncOperationStatus.Succeeded, Result = AssetFile.Load<TObject>(file) }
                : new AsyncOperationHandle<TObject> { Status = AsyncOperationStatus.Failed };
        }
    }
}
