// Stand-in for UnityEngine (the engine host): EngineHost - the host's side of the engine. It keeps the live objects,
// sends the lifecycle messages, runs frames, destroys at the end of a frame, loads scenes from a table of builders,
// picks objects under a point, and names the folders for saved prefs and shipped data.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class EngineHost
    {
        // ---- settings ----
        public static float FrameStep = 1f / 30f;
        static string s_prefsFolder, s_resourcesFolder;
        public static string PrefsFolder
        {
            get => s_prefsFolder ?? Environment.GetEnvironmentVariable("GAME_PREFS_DIR") ?? Path.Combine(AppContext.BaseDirectory, "save");
            set { s_prefsFolder = value; PlayerPrefs.Unload(); }
        }
        public static string ResourcesFolder
        {
            get => s_resourcesFolder ?? Environment.GetEnvironmentVariable("GAME_RESOURCES_DIR") ?? Path.Combine(AppContext.BaseDirectory, "Resources");
            set => s_resourcesFolder = value;
        }

        public static event Action BeforeUpdate;
        public static event Action Ticked;

        /// <summary>Set by Application.Quit(); the start ends its loop on it.</summary>
        public static bool QuitRequested { get; internal set; }

        // ---- live objects ----
        static readonly List<GameObject> s_objects = new List<GameObject>();      // creation order, incl. assets
        static readonly List<MonoBehaviour> s_behaviours = new List<MonoBehaviour>();

        internal static void RegisterObject(GameObject go) => s_objects.Add(go);

        public static IEnumerable<GameObject> SceneRoots =>
            s_objects.Where(g => !g.m_destroyed && !g.m_isAsset && g.m_transform.m_parent == null).ToList();

        internal static int RootIndex(Transform t) => SceneRoots.ToList().FindIndex(g => ReferenceEquals(g, t.m_gameObject));

        // Depth-first over the live scene tree (roots in creation order, children in sibling order).
        internal static IEnumerable<GameObject> LiveObjectsInOrder()
        {
            foreach (var root in SceneRoots)
                foreach (var g in root.m_transform.SelfAndDescendants())
                    if (!g.m_destroyed) yield return g;
        }

        // A name, or a part of a path, may end in #N (N from 1): NAME#N is the Nth active object of that name in dump's order
        // (depth-first from the roots, a parent before its children, inactive ones and what they hold left out; /NAME#N
        // among the roots); a/b#N is the Nth active child b of a.
        public static GameObject FindByPath(string nameOrPath)
        {
            if (string.IsNullOrEmpty(nameOrPath)) return null;
            bool rooted = nameOrPath.StartsWith("/");
            var parts = nameOrPath.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries).Select(NameAndNth).ToArray();
            var starts = (rooted ? SceneRoots : LiveObjectsInOrder()).Where(g => g.name == parts[0].name);
            if (parts[0].nth > 0) starts = starts.Where(g => g.activeInHierarchy).Skip(parts[0].nth - 1).Take(1);
            foreach (var s in starts)
            {
                var t = s.m_transform;
                for (int i = 1; i < parts.Length && t != null; i++)
                    t = t.m_children.Where(c => c.name == parts[i].name && (parts[i].nth == 0 || c.m_gameObject.activeInHierarchy))
                        .Skip(Math.Max(parts[i].nth - 1, 0)).FirstOrDefault();
                if (t != null && t.m_gameObject.activeInHierarchy) return t.m_gameObject;
            }
            return null;
        }

        static (string name, int nth) NameAndNth(string part)
        {
            int hash = part.LastIndexOf('#');
            return hash > 0 && int.TryParse(part.Substring(hash + 1), out int n) && n > 0 ? (part.Substring(0, hash), n) : (part, 0);
        }

        // ---- lifecycle messages ----
        static readonly Dictionary<(Type, string, int), MethodInfo> s_methods = new Dictionary<(Type, string, int), MethodInfo>();

        // An instance method of any access on the type or its bases (below MonoBehaviour), with `args` parameters.
        internal static MethodInfo FindMethod(Type type, string name, int args)
        {
            var key = (type, name, args);
            if (s_methods.TryGetValue(key, out var mi)) return mi;
            for (var t = type; mi == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                mi = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                      .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == args && !m.IsGenericMethodDefinition);
            if (mi == null && args == 0) // a message may take an optional argument
                for (var t = type; mi == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                    mi = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                          .FirstOrDefault(m => m.Name == name && m.GetParameters().Length == 1 && m.GetParameters()[0].IsOptional);
            return s_methods[key] = mi;
        }

        // Calls mb.name(arg?) if it exists; exceptions are logged (as Unity does) and do not stop the frame.
        internal static bool CallMessage(MonoBehaviour mb, string name, object arg) => CallMessage(mb, name, arg, out _);

        static bool CallMessage(MonoBehaviour mb, string name, object arg, out object result)
        {
            result = null;
            var mi = FindMethod(mb.GetType(), name, arg == null ? 0 : 1) ?? (arg != null ? FindMethod(mb.GetType(), name, 0) : null);
            if (mi == null) return false;
            var ps = mi.GetParameters();
            object[] args = ps.Length == 0 ? null : new[] { arg ?? Type.Missing };
            try { result = mi.Invoke(mb, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (ArgumentException e) { Debug.LogException(e); }
            return true;
        }

        static void AwakeAndEnable(MonoBehaviour mb)
        {
            if (!mb.m_awoken)
            {
                mb.m_awoken = true;
                CallMessage(mb, "Awake", null);
                if (mb.m_destroyed || !mb.m_gameObject.activeInHierarchy) return;
            }
            if (mb.enabled && !mb.m_enabledCalled)
            {
                mb.m_enabledCalled = true;
                CallMessage(mb, "OnEnable", null);
            }
        }

        static void Disable(MonoBehaviour mb)
        {
            if (!mb.m_enabledCalled) return;
            mb.m_enabledCalled = false;
            CallMessage(mb, "OnDisable", null);
        }

        internal static void OnComponentAdded(Component c)
        {
            if (!(c is MonoBehaviour mb)) return;
            if (!c.m_gameObject.m_isAsset) s_behaviours.Add(mb);
            Prefabs.FillSerializedFields(mb);
            if (!mb.m_destroyed && mb.m_gameObject.activeInHierarchy) AwakeAndEnable(mb);
        }

        // Registers the components of a freshly cloned tree, then wakes those that are active.
        internal static void OnTreeCloned(GameObject root)
        {
            var all = root.m_transform.SelfAndDescendants().ToList();
            foreach (var go in all)
                foreach (var c in go.m_components)
                    if (c is MonoBehaviour mb) s_behaviours.Add(mb);
            if (root.activeInHierarchy) Activate(root);
        }

        internal static void OnBehaviourEnabledChanged(MonoBehaviour mb)
        {
            if (mb.m_destroyed || !mb.m_gameObject.activeInHierarchy) return;
            if (mb.enabled) AwakeAndEnable(mb); else Disable(mb);
        }

        // Called after anything that may change go.activeInHierarchy (SetActive, SetParent).
        internal static void OnActiveChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (now == wasActive) return;
            if (now) Activate(go); else Deactivate(go);
        }

        static void Activate(GameObject go)
        {
            foreach (var c in go.m_components.ToArray())
            {
                if (!go.activeInHierarchy) return; // an Awake/OnEnable switched it off again
                if (c is MonoBehaviour mb && !mb.m_destroyed) AwakeAndEnable(mb);
            }
            foreach (var child in go.m_transform.m_children.ToArray())
                if (child.m_gameObject.m_activeSelf && go.activeInHierarchy) Activate(child.m_gameObject);
        }

        static void Deactivate(GameObject go)
        {
            foreach (var c in go.m_components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_destroyed) { Coroutines.StopAll(mb); Disable(mb); }
            foreach (var child in go.m_transform.m_children.ToArray())
                if (child.m_gameObject.m_activeSelf) Deactivate(child.m_gameObject);
        }

        // ---- destruction ----
        static readonly List<(Object obj, float due)> s_pendingDestroy = new List<(Object, float)>();

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (Object.IsNull(obj)) return;
            s_pendingDestroy.Add((obj, Time.time + Math.Max(0f, t)));
        }

        internal static void DestroyNow(Object obj)
        {
            if (Object.IsNull(obj)) return;
            switch (obj)
            {
                case GameObject go: DestroyGameObject(go); break;
                case Transform t:
                    Debug.LogError("Destroying the transform component is not permitted. Destroy the GameObject '" + t.name + "' instead.");
                    break;
                case Component c: DestroyComponent(c); break;
                default: obj.m_destroyed = true; break;
            }
        }

        static void DestroyGameObject(GameObject go)
        {
            if (go.activeInHierarchy) Deactivate(go);
            var tree = go.m_transform.SelfAndDescendants().ToList();
            foreach (var g in tree)
                foreach (var c in g.m_components.ToArray())
                    if (c is MonoBehaviour mb && mb.m_awoken && !mb.m_destroyed) CallMessage(mb, "OnDestroy", null);
            if (go.m_destroyed) return; // OnDestroy destroyed it already
            go.m_transform.m_parent?.m_children.RemoveAll(t => ReferenceEquals(t, go.m_transform));
            foreach (var g in tree)
            {
                foreach (var c in g.m_components) Forget(c);
                g.m_destroyed = true;
            }
            s_objects.RemoveAll(g => g.m_destroyed);
        }

        static void DestroyComponent(Component c)
        {
            if (c is MonoBehaviour mb)
            {
                if (mb.m_gameObject.activeInHierarchy) Disable(mb);
                if (mb.m_awoken) CallMessage(mb, "OnDestroy", null);
            }
            c.m_gameObject.m_components.RemoveAll(x => ReferenceEquals(x, c));
            Forget(c);
        }

        static void Forget(Component c)
        {
            c.m_destroyed = true;
            if (c is MonoBehaviour mb)
            {
                Coroutines.StopAll(mb);
                Invokes.Cancel(mb, null);
                s_behaviours.RemoveAll(x => ReferenceEquals(x, mb));
            }
        }

        static void FlushDestroys()
        {
            while (true)
            {
                var due = s_pendingDestroy.Where(p => p.due <= Time.time).ToList();
                if (due.Count == 0) return;
                s_pendingDestroy.RemoveAll(p => p.due <= Time.time);
                foreach (var p in due) DestroyNow(p.obj);
            }
        }

        // ---- scenes ----
        static readonly List<string> s_sceneNames = new List<string>();
        static readonly Dictionary<string, Action> s_scenes = new Dictionary<string, Action>();
        static string s_pendingScene;
        static readonly List<AsyncOperation> s_pendingOps = new List<AsyncOperation>();

        public static void RegisterScene(string name, Action build)
        {
            if (!s_scenes.ContainsKey(name)) s_sceneNames.Add(name);
            s_scenes[name] = build;
        }

        public static string ActiveScene { get; private set; } = "";
        internal static int ActiveSceneIndex => s_sceneNames.IndexOf(ActiveScene);
        internal static string SceneNameAt(int index) => index >= 0 && index < s_sceneNames.Count ? s_sceneNames[index] : null;
        internal static int SceneIndexOf(string name) => s_sceneNames.IndexOf(name);

        // At the end of the current frame, or at once outside a frame.
        public static void LoadScene(string name)
        {
            if (InFrame) s_pendingScene = name;
            else DoLoadScene(name);
        }

        internal static AsyncOperation LoadSceneAsync(string name)
        {
            var op = new AsyncOperation();
            s_pendingOps.Add(op);
            LoadScene(name);
            return op;
        }

        static void DoLoadScene(string name)
        {
            if (!s_scenes.TryGetValue(name, out var build))
            {
                Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been added to the build settings.");
                return;
            }
            foreach (var root in SceneRoots)
                if (!root.m_dontDestroy && !root.m_destroyed) DestroyGameObject(root);
            s_pendingDestroy.RemoveAll(p => Object.IsNull(p.obj));
            ActiveScene = name;
            build?.Invoke();
            int index = s_sceneNames.IndexOf(name);
            foreach (var mb in s_behaviours.ToArray())
                if (!mb.m_destroyed && mb.m_awoken && mb.m_gameObject.activeInHierarchy) CallMessage(mb, "OnLevelWasLoaded", index);
            // The operation completes in the same step that builds the scene, at the end of the
            // current frame or at once outside one, unlike Unity, which loads an async scene over
            // later frames while its progress rises.
            foreach (var op in s_pendingOps) op.Complete();
            s_pendingOps.Clear();
        }

        // ---- frames ----
        internal static bool InFrame { get; private set; }
        internal static bool InEndOfFrame { get; private set; }

        public static void Frame()
        {
            if (InFrame) throw new InvalidOperationException("EngineHost.Frame() called from inside a frame");
            InFrame = true;
            try
            {
                // Each frame advances time by exactly FrameStep (a thirtieth of a second unless
                // set otherwise), whereas Unity measures the time each frame actually took.
                Time.Advance(FrameStep);
                Input.BeginFrame();
                Raise(BeforeUpdate);

                foreach (var mb in s_behaviours.ToArray())
                    if (!mb.m_started && mb.m_awoken && Runs(mb))
                    {
                        mb.m_started = true;
                        if (CallMessage(mb, "Start", null, out var r) && r is System.Collections.IEnumerator e && Runs(mb))
                            mb.StartCoroutine(e);
                    }
                // No FixedUpdate is sent anywhere in the frame, unlike Unity, which also calls
                // FixedUpdate on enabled behaviours at its fixed timestep.
                Send("Update");
                Coroutines.Resume();
                Invokes.Fire();
                Send("LateUpdate");
                Raise(Ticked);
                Send("OnGUI");
                InEndOfFrame = true;
                Coroutines.ResumeEndOfFrame();
                FlushDestroys();
                PlayerPrefs.FlushIfChanged();
                Input.EndFrame();
                if (s_pendingScene != null)
                {
                    var name = s_pendingScene;
                    s_pendingScene = null;
                    DoLoadScene(name);
                }
            }
            finally { InFrame = false; InEndOfFrame = false; }
        }

        static bool Runs(MonoBehaviour mb) => !mb.m_destroyed && mb.enabled && mb.m_gameObject.activeInHierarchy;

        static void Send(string message)
        {
            foreach (var mb in s_behaviours.ToArray())
                if (mb.m_started && Runs(mb) && FindMethod(mb.GetType(), message, 0) != null)
                {
                    // OnGUI reaches each behaviour once per frame here, with Event.current built
                    // from that frame's key, whereas Unity calls OnGUI several times per frame,
                    // once for each GUI event such as layout and repaint.
                    if (message == "OnGUI") Event.current = Input.CurrentKeyEvent();
                    CallMessage(mb, message, null);
                }
        }

        static void Raise(Action handlers)
        {
            if (handlers == null) return;
            foreach (Action h in handlers.GetInvocationList())
            {
                try { h(); }
                catch (Exception e) { Debug.LogException(e); }
            }
        }

        public static void RunFrames(int n) { for (int i = 0; i < n; i++) Frame(); }

        public static void RunSeconds(float seconds)
        {
            float end = Time.unscaledTime + seconds - FrameStep * 0.001f;
            do Frame(); while (Time.unscaledTime < end && !QuitRequested);
        }

        /// <summary>The app goes to the background (true) or comes back (false): OnApplicationPause(paused) is sent.</summary>
        public static void SetApplicationPaused(bool paused) => SendToAll("OnApplicationPause", paused);

        internal static void SendToAll(string message, object arg)
        {
            foreach (var mb in s_behaviours.ToArray())
                if (!mb.m_destroyed && mb.m_awoken) CallMessage(mb, message, arg);
        }

        // ---- reset (between tests) ----
        public static void Reset()
        {
            foreach (var go in s_objects.ToList())
                if (!go.m_destroyed && go.m_transform.m_parent == null)
                {
                    try { DestroyGameObject(go); }
                    catch (Exception e) { Debug.LogException(e); }
                }
            s_objects.Clear();
            s_behaviours.Clear();
            s_pendingDestroy.Clear();
            s_pendingScene = null;
            s_pendingOps.Clear();
            Coroutines.Clear();
            Invokes.Clear();
            Resources.ClearCache();
            PlayerPrefs.FlushIfChanged();
            PlayerPrefs.Unload();
            Input.Reset();
            Time.Reset();
            ActiveScene = "";
            QuitRequested = false;
        }

        // ---- input ----
        public static void SetTouch(Vector2 screenPos, TouchPhase phase) => Input.SetTouch(screenPos, phase);
        public static void ClearTouch() => Input.ClearTouch();
        /// <summary>GetKeyDown(key) is true during the next frame, GetKeyUp(key) during the one after.</summary>
        public static void PressKey(KeyCode key) => Input.PressKey(key);

        // ---- picking ----
        // Topmost (smallest world z, then last in hierarchy order) active object whose enabled collider's
        // x/y bounds contain the point.
        public static GameObject Pick(Vector3 worldPos)
        {
            GameObject best = null;
            float bestZ = float.MaxValue;
            foreach (var go in LiveObjectsInOrder())
            {
                if (!go.activeInHierarchy) continue;
                foreach (var c in go.m_components)
                {
                    if (!(c is IPickable p) || c.m_destroyed || !((Behaviour)c).enabled) continue;
                    if (!p.Contains(worldPos, out float z)) continue;
                    if (z <= bestZ) { bestZ = z; best = go; }
                }
            }
            return best;
        }
    }

    // Colliders answer Pick through this (see Colliders.cs).
    internal interface IPickable
    {
        bool Contains(Vector3 worldPos, out float z);
    }
}
