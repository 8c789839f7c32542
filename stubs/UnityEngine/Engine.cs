// Stand-in for the Unity player loop and scene manager, plus the few host-facing members a host (the example, tests) needs to do the engine's part: register scenes and assets, load a scene, step frames, set input, reset the world.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class Engine
    {
        internal class Routine
        {
            public MonoBehaviour owner;
            public IEnumerator body;
            public bool stopped, endOfFrame;
            public float waitUntil;
            public int yieldFrame;
        }

        class PendingInvoke
        {
            public MonoBehaviour owner;
            public string method;
            public float at;
        }

        public const float FrameTime = 0.02f;
        public static event Action WorldReset;
        public static bool QuitRequested;

        internal static bool Building;
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static readonly List<Routine> routines = new List<Routine>();
        static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
        static readonly List<Object> toDestroy = new List<Object>();
        static readonly List<AsyncOperation> loads = new List<AsyncOperation>();
        static string pendingLoad;
        static int frameCount;
        static float fixedAccumulator;

        public static void RegisterScene(string name, Action build) { scenes[name] = build; }

        // The asset is kept out of the scene, as a prefab is, until it is instantiated.
        public static void RegisterResource(string path, GameObject asset)
        {
            MarkAsset(asset);
            resources[path] = asset;
        }

        static void MarkAsset(GameObject go)
        {
            go.isAsset = true;
            objects.Remove(go);
            foreach (Transform child in go.transform) MarkAsset(child.gameObject);
        }

        public static void SetDataPath(string path)
        {
            Application.dataFolder = path;
            System.IO.Directory.CreateDirectory(path);
            PlayerPrefs.Load();
        }

        // Destroys every scene object and clears time, input, prefs in memory and pending work.
        public static void Reset()
        {
            foreach (GameObject go in Roots()) DestroyNow(go);
            objects.Clear();
            routines.Clear();
            invokes.Clear();
            toDestroy.Clear();
            loads.Clear();
            pendingLoad = null;
            QuitRequested = false;
            Time.timeScale = 1;
            Time.time = 0;
            fixedAccumulator = 0;
            RenderSettings.ambientLight = new Color(0.2f, 0.2f, 0.2f);
            Input.Clear();
            PlayerPrefs.Clear();
            Application.loadedLevelName = null;
            if (WorldReset != null) WorldReset();
        }

        // Unloads every scene object and builds the named scene; Awake/OnEnable run once it is built, Start on the next frame.
        public static void LoadScene(string name)
        {
            Action build;
            if (!scenes.TryGetValue(name, out build)) throw new ArgumentException("No scene registered as " + name);
            foreach (GameObject go in Roots()) DestroyNow(go);
            toDestroy.Clear();
            Application.loadedLevelName = name;
            Building = true;
            try { build(); }
            finally { Building = false; }
            foreach (GameObject go in Roots()) if (go.activeInHierarchy) ActivationChanged(go, true);
        }

        public static void SetAxis(string axis, float value) { Input.axes[axis] = value; }

        public static void PressKey(string key) { Input.keysDown.Add(key.ToLowerInvariant()); }

        public static void Step(float seconds)
        {
            // Runs whole frames of FrameTime: Step(0.1f) runs five, at t = 0, 0.02, ..., 0.08, and
            // the small margin keeps float drift from adding a sixth; Step(0.03f) rounds up to
            // two.
            for (float t = 0; t < seconds - 1e-4f; t += FrameTime) Frame();
        }

        public static void Frame()
        {
            frameCount++;
            FlushDestroys();
            // Every frame lasts exactly FrameTime times timeScale, unlike Unity, where deltaTime
            // is the measured length of the last frame.
            Time.deltaTime = FrameTime * Time.timeScale;
            Time.time += Time.deltaTime;
            List<MonoBehaviour> live = Behaviours();
            foreach (MonoBehaviour mb in live) EnsureStarted(mb);
            fixedAccumulator += Time.deltaTime;
            float frameDelta = Time.deltaTime;
            Time.deltaTime = Time.fixedDeltaTime;
            while (fixedAccumulator >= Time.fixedDeltaTime - 1e-6f && Time.timeScale > 0)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                foreach (MonoBehaviour mb in live) if (mb.isActiveAndEnabled && mb.started) mb.Message("FixedUpdate");
            }
            Time.deltaTime = frameDelta;
            // live was taken at the frame's start, so behaviours added during this frame get their
            // first Start and Update on the next one.
            foreach (MonoBehaviour mb in live) if (mb.isActiveAndEnabled && EnsureStarted(mb)) mb.Message("Update");
            RunInvokes();
            foreach (Routine r in routines.ToList())
                if (!r.endOfFrame && r.yieldFrame < frameCount && Time.time >= r.waitUntil) Advance(r);
            foreach (MonoBehaviour mb in live) if (mb.isActiveAndEnabled && mb.started) mb.Message("LateUpdate");
            foreach (Routine r in routines.ToList()) if (r.endOfFrame) Advance(r);
            Input.keysDown.Clear();
            FlushDestroys();
            foreach (AsyncOperation op in loads.ToList())
            {
                // Progress climbs 0.25 a frame up to 0.9 whatever the scene, then the next frame
                // loads it: from 0 that is the fifth frame, unlike Unity, where progress follows
                // the real loading work.
                if (op.progress < 0.9f) { op.progress = Math.Min(0.9f, op.progress + 0.25f); continue; }
                loads.Clear();
                LoadScene(op.sceneName);
                op.progress = 1;
                op.isDone = true;
            }
            if (pendingLoad != null)
            {
                string name = pendingLoad;
                pendingLoad = null;
                LoadScene(name);
            }
        }

        static bool EnsureStarted(MonoBehaviour mb)
        {
            if (!mb.started && mb.awoken && mb.isActiveAndEnabled)
            {
                mb.started = true;
                mb.Message("Start");
            }
            return mb.started;
        }

        internal static void RequestLoad(string name) { pendingLoad = name; }

        internal static AsyncOperation RequestLoadAsync(string name)
        {
            AsyncOperation op = new AsyncOperation { sceneName = name };
            loads.Add(op);
            return op;
        }

        internal static void Register(GameObject go) { objects.Add(go); }

        internal static IEnumerable<GameObject> AllObjects() { return objects.Where(g => !g.destroyed).ToList(); }

        static List<GameObject> Roots() { return objects.Where(g => g.transform.parent == null).ToList(); }

        static List<MonoBehaviour> Behaviours()
        {
            return AllObjects().SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();
        }

        static IEnumerable<GameObject> Hierarchy(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform)
                if (child.gameObject.activeSelf)
                    foreach (GameObject g in Hierarchy(child.gameObject)) yield return g;
        }

        internal static void Wake(MonoBehaviour mb)
        {
            if (mb == null || mb.awoken) return;
            mb.awoken = true;
            mb.Message("Awake");
            if (mb.isActiveAndEnabled) mb.Message("OnEnable");
        }

        internal static void ActivationChanged(GameObject go, bool active)
        {
            if (Building) return;
            foreach (GameObject g in Hierarchy(go).ToList())
                foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
                {
                    if (active && !g.activeInHierarchy) continue;
                    if (active && !mb.awoken) Wake(mb);
                    else if (active && mb.enabled) mb.Message("OnEnable");
                    else if (!active && mb.awoken)
                    {
                        if (mb.enabled) mb.Message("OnDisable");
                        StopRoutines(mb, null);
                    }
                }
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
        {
            invokes.Add(new PendingInvoke { owner = owner, method = method, at = Time.time + delay });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            invokes.RemoveAll(i => i.owner == owner && i.method == method);
        }

        static void RunInvokes()
        {
            foreach (PendingInvoke i in invokes.Where(i => i.at <= Time.time).OrderBy(i => i.at).ToList())
            {
                if (invokes.Remove(i) && i.owner != null) i.owner.Message(i.method);
            }
        }

        internal static void StartRoutine(MonoBehaviour owner, IEnumerator body)
        {
            Routine r = new Routine { owner = owner, body = body };
            routines.Add(r);
            Advance(r);
        }

        internal static void StopRoutines(MonoBehaviour owner, IEnumerator body)
        {
            foreach (Routine r in routines.Where(r => r.owner == owner && (body == null || r.body == body)).ToList())
            {
                r.stopped = true;
                routines.Remove(r);
            }
        }

        // Runs a coroutine to its next yield and records what it waits for.
        static void Advance(Routine r)
        {
            // A routine stopped while Frame's snapshot still holds it is no longer in routines, so
            // this check keeps it from resuming.
            if (r.stopped || r.owner == null || !routines.Contains(r)) { routines.Remove(r); return; }
            r.endOfFrame = false;
            if (!r.body.MoveNext()) { routines.Remove(r); return; }
            object wait = r.body.Current;
            r.yieldFrame = frameCount;
            // Only WaitForSeconds and WaitForEndOfFrame are told apart; any other yielded value,
            // such as a nested IEnumerator or an AsyncOperation, just resumes next frame, where
            // Unity would wait for it to finish.
            r.waitUntil = wait is WaitForSeconds ? Time.time + ((WaitForSeconds)wait).seconds : 0;
            r.endOfFrame = wait is WaitForEndOfFrame;
        }

        internal static void QueueDestroy(Object obj)
        {
            if (!toDestroy.Contains(obj)) toDestroy.Add(obj);
        }

        static void FlushDestroys()
        {
            while (toDestroy.Count > 0)
            {
                Object obj = toDestroy[0];
                toDestroy.RemoveAt(0);
                DestroyNow(obj);
            }
        }

        static void DestroyNow(Object obj)
        {
            // An object queued twice, or already gone with a parent destroyed earlier, is skipped
            // here.
            if (obj.destroyed) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                List<GameObject> all = AllDescendants(go).ToList();
                if (go.activeInHierarchy) ActivationChanged(go, false);
                foreach (GameObject g in all)
                    foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToList())
                        if (mb.awoken) mb.Message("OnDestroy");
                if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
                foreach (GameObject g in all)
                {
                    foreach (Component c in g.components.ToList()) { c.destroyed = true; if (c is MonoBehaviour) StopRoutines((MonoBehaviour)c, null); }
                    g.destroyed = true;
                    objects.Remove(g);
                }
                return;
            }
            MonoBehaviour behaviour = obj as MonoBehaviour;
            if (behaviour != null && behaviour.awoken)
            {
                if (behaviour.isActiveAndEnabled) behaviour.Message("OnDisable");
                behaviour.Message("OnDestroy");
                StopRoutines(behaviour, null);
            }
            obj.OnDestroyNow();
        }

        static IEnumerable<GameObject> AllDescendants(GameObject go)
        {
            yield return go;
            foreach (Transform child in go.transform)
                foreach (GameObject g in AllDescendants(child.gameObject)) yield return g;
        }
    }
}
