// The headless player loop of the engine stand-in: object registry, activation, the frame, coroutines, destroys.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.StandIn
{
    public static class Engine
    {
        static readonly List<GameObject> objects = new();
        static readonly List<MonoBehaviour> behaviours = new();
        static readonly List<Coroutine> coroutines = new();
        static readonly List<(Object obj, float time)> destroyQueue = new();
        static int order;
        static bool inFrame;
        internal static bool Building;
        public static bool QuitRequested { get; internal set; }

        /// <summary>Sets the folders and the seed; call once before loading anything.</summary>
        public static void Init(string dataRoot, string persistentDataPath, int seed)
        {
            Application.dataPath = dataRoot;
            Application.streamingAssetsPath = System.IO.Path.Combine(dataRoot, "StreamingAssets");
            Application.persistentDataPath = persistentDataPath;
            System.IO.Directory.CreateDirectory(persistentDataPath);
            Resources.root = System.IO.Path.Combine(dataRoot, "Resources");
            Random.InitState(seed);
        }

        internal static void Register(GameObject go) { lock (objects) objects.Add(go); }

        internal static IEnumerable<Object> FindObjects(Type type)
        {
            foreach (var go in objects.ToArray())
            {
                if (go.destroyed || !go.activeInHierarchy) continue;
                if (type.IsInstanceOfType(go)) yield return go;
                foreach (var c in go.components.ToArray())
                    if (type.IsInstanceOfType(c) && !c.destroyed && (c is not Behaviour b || b.enabled)) yield return c;
            }
        }

        // ---------- activation ----------
        /// <summary>Makes a built (template) tree live: registers it and wakes what is active.</summary>
        public static void Activate(GameObject root) => Activate(new[] { root });
        /// <summary>Makes several built trees live, waking them in the given order (the scene's script order).</summary>
        public static void Activate(IEnumerable<GameObject> roots)
        {
            var list = roots.ToList();
            foreach (var r in list) foreach (var go in Tree(r)) { go.isTemplate = false; Register(go); }
            foreach (var r in list) Wake(r);
        }
        public static IEnumerable<GameObject> Tree(GameObject root)
        {
            yield return root;
            foreach (var c in root.transform.children.ToArray()) foreach (var g in Tree(c.gameObject)) yield return g;
        }
        static void Wake(GameObject root)
        {
            foreach (var go in Tree(root))
            {
                if (go.isTemplate || !go.activeInHierarchy) continue;
                go.awoken = true;
                foreach (var c in go.components.ToArray())
                    if (c is MonoBehaviour mb) WakeBehaviour(mb);
            }
        }
        static void WakeBehaviour(MonoBehaviour mb)
        {
            if (mb.destroyed || !mb.gameObject.activeInHierarchy) return;
            if (!mb.awoken)
            {
                mb.awoken = true; mb.order = ++order;
                int rank = ExecutionOrder(mb.GetType());
                lock (behaviours) behaviours.Insert(behaviours.FindLastIndex(b => ExecutionOrder(b.GetType()) <= rank) + 1, mb);
                Messages.Call(mb, "Awake", null);
            }
            if (mb.isActiveAndEnabled && !mb.enableSent && !mb.destroyed)
            {
                mb.enableSent = true;
                Messages.Call(mb, "OnEnable", null);
            }
        }
        /// <summary>A script's DefaultExecutionOrder: Start, Update and LateUpdate run by it, then in waking order.</summary>
        static int ExecutionOrder(Type t)
        {
            lock (executionOrders)
                return executionOrders.TryGetValue(t, out int o) ? o
                    : executionOrders[t] = (Attribute.GetCustomAttribute(t, typeof(DefaultExecutionOrder)) as DefaultExecutionOrder)?.order ?? 0;
        }
        static readonly Dictionary<Type, int> executionOrders = new();
        internal static void ComponentAdded(Component c)
        {
            if (c is MonoBehaviour mb && c.gameObject.activeInHierarchy) WakeBehaviour(mb);
        }
        internal static HashSet<GameObject> Snapshot(GameObject go) => Tree(go).Where(g => g.activeInHierarchy).ToHashSet();
        internal static void ActivationChanged(GameObject go, HashSet<GameObject> before)
        {
            if (go.isTemplate) return;
            foreach (var g in Tree(go))
            {
                bool now = g.activeInHierarchy;
                if (now == before.Contains(g)) continue;
                if (now) { g.awoken = true; foreach (var c in g.components.ToArray()) if (c is MonoBehaviour mb) WakeBehaviour(mb); }
                else foreach (var c in g.components.ToArray()) if (c is MonoBehaviour mb) Disable(mb, true);
            }
        }
        internal static void EnabledChanged(MonoBehaviour mb, bool wasActiveAndEnabled)
        {
            if (!mb.awoken) { if (mb.gameObject.activeInHierarchy) WakeBehaviour(mb); return; }
            if (mb.isActiveAndEnabled) WakeBehaviour(mb);
            else if (wasActiveAndEnabled) Disable(mb, false);
        }
        static void Disable(MonoBehaviour mb, bool deactivated)
        {
            if (deactivated) StopCoroutines(mb, null);
            if (!mb.enableSent) return;
            mb.enableSent = false;
            Messages.Call(mb, "OnDisable", null);
        }

        // ---------- coroutines ----------
        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return new Coroutine { done = true };
            }
            var co = new Coroutine { routine = routine, owner = owner };
            lock (coroutines) coroutines.Add(co);
            Step(co);
            return co;
        }
        internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine)
        {
            lock (coroutines)
                foreach (var c in coroutines)
                    if (c.owner == (object)owner && (routine == null || c.routine == routine)) c.done = true;
        }
        static void Step(Coroutine co)
        {
            co.lastFrame = inFrame ? Time.frameCount : Time.frameCount - 1;
            co.ready = null; co.endOfFrame = false;
            bool more;
            try { more = co.routine.MoveNext(); }
            catch (Exception e) { Debug.LogException(e); more = false; }
            if (!more) { co.done = true; return; }
            // Any other yielded value leaves ready null and resumes on the next frame,
            // WaitForFixedUpdate and an AsyncOperation included; Unity waits for the physics step
            // or for the operation to finish.
            switch (co.routine.Current)
            {
                case WaitForSeconds w: { float until = Time.time + w.seconds; co.ready = () => Time.time >= until - 1e-5f; break; }
                case WaitForSecondsRealtime w: { float until = Time.realtimeSinceStartup + w.seconds; co.ready = () => Time.realtimeSinceStartup >= until - 1e-5f; break; }
                case WaitForEndOfFrame: co.endOfFrame = true; break;
                case WaitUntil w: co.ready = w.predicate; break;
                case Coroutine inner: co.ready = () => inner.done; break;
                case IEnumerator nested: { var inner = StartCoroutine(co.owner, nested); co.ready = () => inner.done; break; }
            }
        }
        static void RunCoroutines(bool endOfFrame)
        {
            Coroutine[] list;
            lock (coroutines) { coroutines.RemoveAll(c => c.done); list = coroutines.ToArray(); }
            foreach (var co in list)
            {
                if (co.done) continue;
                if (co.owner == null || !co.owner.gameObject.activeInHierarchy) { co.done = true; continue; }
                if (co.endOfFrame != endOfFrame) continue;
                if (co.lastFrame == Time.frameCount && !endOfFrame) continue;
                bool ready;
                try { ready = co.ready == null || co.ready(); }
                catch (Exception e) { Debug.LogException(e); co.done = true; continue; }
                if (ready) Step(co);
            }
        }

        // ---------- destroy ----------
        internal static void QueueDestroy(Object obj, float t) { lock (destroyQueue) destroyQueue.Add((obj, Time.time + t)); }
        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                var tree = Tree(go).ToList();
                foreach (var g in tree)
                    foreach (var c in g.components.ToArray())
                        if (c is MonoBehaviour mb && mb.awoken) { Disable(mb, true); Messages.Call(mb, "OnDestroy", null); }
                go.transform.SetParentRaw(null);
                foreach (var g in tree) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
                lock (objects) objects.RemoveAll(g => g.destroyed);
            }
            else if (obj is Component c)
            {
                // Here, destroying a Transform destroys its whole object; Unity refuses this with
                // an error and destroys nothing.
                if (c is Transform) { DestroyNow(c.gameObject); return; }
                if (c is MonoBehaviour mb && mb.awoken) { Disable(mb, true); Messages.Call(mb, "OnDestroy", null); }
                c.destroyed = true;
                c.gameObject.components.Remove(c);
            }
            else obj.destroyed = true;
        }
        static void RunDestroys()
        {
            List<Object> due;
            lock (destroyQueue)
            {
                due = destroyQueue.Where(d => d.time <= Time.time + 1e-5f).Select(d => d.obj).ToList();
                destroyQueue.RemoveAll(d => d.time <= Time.time + 1e-5f);
            }
            foreach (var o in due) DestroyNow(o);
        }

        // ---------- the frame ----------
        static MonoBehaviour[] Live()
        {
            lock (behaviours) { behaviours.RemoveAll(b => b.destroyed); return behaviours.ToArray(); }
        }
        /// <summary>Runs one frame: input, Start, Update, coroutines, triggers, LateUpdate, end of frame, destroys.</summary>
        public static void Frame()
        {
            inFrame = true;
            Input.BeginFrame();
            for (bool more = true; more;)
            {
                more = false;
                foreach (var mb in Live())
                    if (!mb.started && mb.isActiveAndEnabled && !mb.destroyed)
                    {
                        mb.started = more = true;
                        if (Messages.Call(mb, "Start", null) is IEnumerator e) StartCoroutine(mb, e);
                    }
            }
            // FixedUpdate is never sent in this frame; Unity sends it at the fixed timestep, ahead
            // of Update.
            foreach (var mb in Live()) if (mb.started && mb.isActiveAndEnabled && !mb.destroyed) Messages.Call(mb, "Update", null);
            RunCoroutines(false);
            // The trigger pass runs after Update and the yield-null coroutines; Unity handles 2D
            // triggers in the physics step, before Update.
            Physics2D.TriggerPass();
            Renderer.VisibilityPass();
            foreach (var mb in Live()) if (mb.started && mb.isActiveAndEnabled && !mb.destroyed) Messages.Call(mb, "LateUpdate", null);
            RunCoroutines(true);
            // Queued destroys run last, after the end-of-frame coroutines; Unity carries out a
            // Destroy after the Update loop but before rendering, so ahead of WaitForEndOfFrame.
            RunDestroys();
            inFrame = false;
            Time.Advance();
        }
        /// <summary>Runs frames for the given game seconds (at least one frame).</summary>
        public static void Run(float seconds)
        {
            int n = Math.Max(1, (int)Math.Round(seconds / Time.fixedStep));
            for (int i = 0, t0 = Environment.TickCount; i < n && !QuitRequested; i++) { Frame(); while (Environment.TickCount - t0 < (i + 1) * Time.fixedStep * 1000) System.Threading.Thread.Sleep(1); }
        }
        /// <summary>Live root objects, in the order they were made.</summary>
        public static IEnumerable<GameObject> Roots() => objects.ToArray().Where(g => !g.destroyed && g.transform.parent == null);
    }
}
