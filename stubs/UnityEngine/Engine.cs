// Stand-in for Unity's engine API: the player loop (lifecycle, coroutines, Invoke, destroys, trigger physics) driven by the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Internal
{
    // The frame driver. The host and tests advance the game with Engine.Step(dt): one frame of dt seconds
    // (Start of new behaviours, fixed steps with FixedUpdate and triggers, Update, Invoke, coroutines,
    // LateUpdate, end-of-frame coroutines, then the pending Destroy calls). Engine.Run(seconds, dt) steps
    // repeatedly. Set Application.platform/persistentDataPath, Screen.SetResolution, Input.SetKey/
    // SetMouseButton/SetTouches and Input.mousePosition before a step. Engine.Pause(bool) and Application.Quit() send the application
    // messages; Engine.Reset() drops every object and restarts the clock (between tests).
    public static class Engine
    {
        private sealed class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float time;
        }

        private static readonly List<GameObject> objects = new List<GameObject>();
        private static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        private static readonly List<Object> loose = new List<Object>();
        private static readonly List<Coroutine> coroutines = new List<Coroutine>();
        private static readonly List<Invocation> invokes = new List<Invocation>();
        private static readonly List<KeyValuePair<Object, float>> pendingDestroy = new List<KeyValuePair<Object, float>>();
        private static readonly List<AsyncOperation> pendingOps = new List<AsyncOperation>();
        private static readonly HashSet<(int, int)> contacts = new HashSet<(int, int)>();
        private static float fixedAccumulator;

        public static bool QuitRequested { get; internal set; }

        internal static IEnumerable<GameObject> SceneObjects() { return objects.ToArray(); }
        internal static IEnumerable<Object> LooseObjects() { return loose.Where(o => !o.destroyed).ToArray(); }
        internal static void AddLoose(Object o) { loose.Add(o); }
        internal static void AddOperation(AsyncOperation op) { pendingOps.Add(op); }

        public static void Run(float seconds, float dt)
        {
            for (float t = 0f; t < seconds - 1E-6f; t += dt) Step(dt);
        }

        public static void Step(float dt)
        {
            Time.BeginFrame(dt);
            foreach (var op in pendingOps.ToArray()) op.isDone = true;
            pendingOps.Clear();
            foreach (var mb in behaviours.ToArray())
            {
                if (mb.started || mb.destroyed || !mb.awoken || !mb.isActiveAndEnabled) continue;
                mb.started = true;
                if (Messages.Call(mb, "Start") is IEnumerator routine) StartCoroutine(mb, routine);
            }
            // No limit is put on the number of fixed steps run in one frame, so a large dt runs
            // them all. Unity caps the time fed to the fixed loop with Time.maximumDeltaTime.
            if (Time.timeScale > 0f) fixedAccumulator += Time.deltaTime;
            while (fixedAccumulator >= Time.fixedDeltaTime && Time.fixedDeltaTime > 0f)
            {
                fixedAccumulator -= Time.fixedDeltaTime;
                Time.inFixedStep = true;
                CallAll("FixedUpdate");
                StepTriggers();
                Resume(c => c.waitFor is WaitForFixedUpdate);
                Time.inFixedStep = false;
            }
            CallAll("Update");
            RunInvokes();
            Resume(Ready);
            CallAll("LateUpdate");
            Resume(c => c.waitFor is WaitForEndOfFrame);
            Input.EndFrame();
            FlushDestroys();
        }

        public static void Pause(bool paused)
        {
            foreach (var mb in behaviours.Where(b => b.isActiveAndEnabled).ToArray()) Messages.Call(mb, "OnApplicationFocus", !paused);
            foreach (var mb in behaviours.Where(b => b.isActiveAndEnabled).ToArray()) Messages.Call(mb, "OnApplicationPause", paused);
        }

        internal static void Quit()
        {
            foreach (var mb in behaviours.Where(b => b.isActiveAndEnabled).ToArray()) Messages.Call(mb, "OnApplicationQuit");
            PlayerPrefs.Save();
            QuitRequested = true;
        }

        public static void Reset()
        {
            foreach (var go in objects.ToArray())
            {
                go.destroyed = true;
                foreach (var c in go.components) c.destroyed = true;
            }
            objects.Clear(); behaviours.Clear(); loose.Clear(); coroutines.Clear(); invokes.Clear();
            pendingDestroy.Clear(); pendingOps.Clear(); contacts.Clear();
            fixedAccumulator = 0f;
            QuitRequested = false;
            Time.ResetClock();
            Input.Clear();
            Resources.UnloadAll();
            PlayerPrefs.Reload();
            Screen.SetResolution(1280, 720, true);
            Application.platform = RuntimePlatform.Android;
        }

        private static void CallAll(string method)
        {
            foreach (var mb in behaviours.ToArray())
                if (mb.started && !mb.destroyed && mb.isActiveAndEnabled) Messages.Call(mb, method);
        }

        // ---- objects and lifecycle ----

        internal static void Register(GameObject root)
        {
            foreach (var g in root.Tree(true))
            {
                g.inScene = true;
                objects.Add(g);
                behaviours.AddRange(g.components.OfType<MonoBehaviour>());
            }
            if (root.activeInHierarchy) Activate(root);
        }

        internal static void ComponentAdded(Component c)
        {
            var mb = c as MonoBehaviour;
            if (mb == null) return;
            behaviours.Add(mb);
            if (c.go.activeInHierarchy) Wake(mb);
        }

        internal static void ActivityChanged(GameObject go, bool was)
        {
            if (!go.inScene || go.destroyed) return;
            bool now = go.activeInHierarchy;
            if (!was && now) Activate(go);
            else if (was && !now) Deactivate(go);
        }

        internal static void EnabledChanged(MonoBehaviour mb)
        {
            if (mb.go == null || !mb.go.inScene || !mb.go.activeInHierarchy || mb.destroyed) return;
            if (mb.enabled && !mb.onEnableCalled) { mb.onEnableCalled = true; Messages.Call(mb, "OnEnable"); }
            else if (!mb.enabled && mb.onEnableCalled) { mb.onEnableCalled = false; Messages.Call(mb, "OnDisable"); }
        }

        private static void Wake(MonoBehaviour mb)
        {
            if (!mb.awoken) { mb.awoken = true; Messages.Call(mb, "Awake"); }
            if (mb.enabled && !mb.onEnableCalled && !mb.destroyed && mb.go.activeInHierarchy)
            {
                mb.onEnableCalled = true;
                Messages.Call(mb, "OnEnable");
            }
        }

        private static void Activate(GameObject go)
        {
            foreach (var a in go.components.OfType<AudioSource>()) if (a.enabled && a.playOnAwake && a.clip != null) a.Play();
            foreach (var p in go.components.OfType<ParticleSystem>()) if (p.playOnAwake) p.Play(false);
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
                if (go.activeInHierarchy && !mb.destroyed) Wake(mb);
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.activeInHierarchy) Activate(child.gameObject);
        }

        private static void Deactivate(GameObject go)
        {
            foreach (var a in go.components.OfType<AudioSource>()) a.Stop();
            foreach (var mb in go.components.OfType<MonoBehaviour>().ToArray())
            {
                StopCoroutines(mb, c => true);
                if (!mb.onEnableCalled) continue;
                mb.onEnableCalled = false;
                Messages.Call(mb, "OnDisable");
            }
            foreach (var child in go.transform.children.ToArray())
                if (child.gameObject.activeSelf) Deactivate(child.gameObject);
        }

        internal static void DestroyLater(Object obj, float delay) { pendingDestroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay)); }

        private static void FlushDestroys()
        {
            foreach (var p in pendingDestroy.ToArray())
            {
                if (p.Value > Time.time) continue;
                pendingDestroy.Remove(p);
                if (p.Key) DestroyNow(p.Key);
            }
        }

        internal static void DestroyNow(Object obj)
        {
            // A Transform passed here is ignored without any message. Unity also refuses to
            // destroy a Transform, but it logs an error.
            if (obj is GameObject go)
            {
                if (go.inScene && go.activeInHierarchy) Deactivate(go);
                DestroyTree(go);
                go.transform.SetParentRaw(null);
            }
            else if (obj is Component c && !(c is Transform))
            {
                DestroyComponent(c);
                c.go?.components.Remove(c);
            }
            else if (!(obj is Transform))
            {
                obj.destroyed = true;
                loose.Remove(obj);
            }
        }

        private static void DestroyTree(GameObject go)
        {
            foreach (var c in go.components.ToArray()) DestroyComponent(c);
            foreach (var child in go.transform.children.ToArray()) DestroyTree(child.gameObject);
            go.destroyed = true;
            objects.Remove(go);
        }

        private static void DestroyComponent(Component c)
        {
            if (c.destroyed) return;
            if (c is MonoBehaviour mb)
            {
                if (mb.onEnableCalled) { mb.onEnableCalled = false; Messages.Call(mb, "OnDisable"); }
                if (mb.awoken) Messages.Call(mb, "OnDestroy");
                StopCoroutines(mb, x => true);
                CancelInvoke(mb);
                behaviours.Remove(mb);
            }
            c.destroyed = true;
        }

        // ---- coroutines ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) throw new NullReferenceException("routine is null");
            if (owner.go == null || !owner.go.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            var c = new Coroutine { owner = owner, routine = routine };
            c.stack.Push(routine);
            coroutines.Add(c);
            Advance(c);
            return c;
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
        {
            foreach (var c in coroutines) if (c.owner == (object)owner && which(c)) c.done = true;
        }

        private static bool Ready(Coroutine c)
        {
            if (c.yieldFrame >= Time.frameCount) return false;
            switch (c.waitFor)
            {
                case WaitForSeconds _: return Time.time >= c.resumeAt;
                case Coroutine other: return other.done;
                case AsyncOperation op: return op.isDone;
                case WaitForEndOfFrame _:
                case WaitForFixedUpdate _: return false;
                default: return true;
            }
        }

        private static void Resume(Func<Coroutine, bool> ready)
        {
            foreach (var c in coroutines.ToArray())
            {
                if (c.done) continue;
                if (c.owner.destroyed || !c.owner.go.activeInHierarchy) { c.done = true; continue; }
                if (ready(c)) Advance(c);
            }
            coroutines.RemoveAll(c => c.done);
        }

        private static void Advance(Coroutine c)
        {
            while (!c.done)
            {
                var top = c.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); c.done = true; return; }
                if (c.done) return;
                if (!moved)
                {
                    c.stack.Pop();
                    if (c.stack.Count == 0) c.done = true;
                    continue;
                }
                var current = top.Current;
                if (current is IEnumerator nested) { c.stack.Push(nested); continue; }
                c.waitFor = current;
                c.yieldFrame = Time.frameCount;
                if (current is WaitForSeconds ws) c.resumeAt = Time.time + ws.seconds;
                return;
            }
        }

        // ---- Invoke ----

        internal static void AddInvoke(MonoBehaviour owner, string method, float time)
        {
            invokes.Add(new Invocation { owner = owner, method = method, time = Time.time + time });
        }

        internal static void CancelInvoke(MonoBehaviour owner) { invokes.RemoveAll(i => i.owner == (object)owner); }

        private static void RunInvokes()
        {
            foreach (var i in invokes.ToArray())
            {
                if (i.owner.destroyed) { invokes.Remove(i); continue; }
                if (Time.time < i.time || !invokes.Contains(i)) continue;
                invokes.Remove(i);
                Messages.Call(i.owner, i.method);
            }
        }

        // ---- triggers: pairs of colliders on active objects (one of them with a Rigidbody) that start or stop overlapping ----

        private static void StepTriggers()
        {
            var cols = new List<Collider>();
            var bodies = new List<Rigidbody>();
            foreach (var g in objects)
            {
                if (!g.activeInHierarchy) continue;
                foreach (var c in g.components)
                {
                    if (!(c is Collider col) || !col.enabled) continue;
                    col.Prepare();
                    cols.Add(col);
                    bodies.Add(col.attachedRigidbody);
                }
            }
            var live = new HashSet<int>(cols.Select(c => c.GetInstanceID()));
            contacts.RemoveWhere(p => !live.Contains(p.Item1) || !live.Contains(p.Item2));
            for (int i = 0; i < cols.Count; i++)
            {
                for (int j = i + 1; j < cols.Count; j++)
                {
                    if (ReferenceEquals(bodies[i], bodies[j])) continue;
                    Collider a = cols[i], b = cols[j];
                    var key = (a.GetInstanceID(), b.GetInstanceID());
                    float reach = a.wr + b.wr;
                    bool touching = (a.wc - b.wc).sqrMagnitude <= reach * reach && a.Overlaps(b);
                    string message = null;
                    // Only the enter and exit messages are sent, once for each change of overlap.
                    // Unity also sends OnTriggerStay on every fixed step while a pair keeps
                    // overlapping.
                    if (touching && contacts.Add(key)) message = "OnTriggerEnter";
                    else if (!touching && contacts.Remove(key)) message = "OnTriggerExit";
                    if (message == null) continue;
                    Messages.Send(new[] { a.gameObject }, message, b, SendMessageOptions.DontRequireReceiver);
                    Messages.Send(new[] { b.gameObject }, message, a, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
    }
}
