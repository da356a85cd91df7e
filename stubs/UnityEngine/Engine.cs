// Stand-in of Unity's player loop for this project: object registry, messages, lifecycle, coroutines, Invoke, scenes, Instantiate.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    internal sealed class SceneData
    {
        public string name;
    }

    internal static class Engine
    {
        sealed class InvokeEntry { public MonoBehaviour target; public string name; public double due; public bool cancelled; }
        sealed class PendingLoad { public string name; public LoadSceneMode mode; public AsyncOperation op; }

        internal static readonly List<GameObject> objects = new List<GameObject>();
        internal static readonly List<Component> components = new List<Component>();
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Object> resources = new Dictionary<string, Object>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
        static readonly List<(Object obj, double due)> destroyQueue = new List<(Object, double)>();
        static readonly List<PendingLoad> pendingLoads = new List<PendingLoad>();
        static readonly Dictionary<(Type, string, int), MethodInfo> methodCache = new Dictionary<(Type, string, int), MethodInfo>();
        internal static SceneData activeScene, ddolScene, buildingScene;
        static List<GameObject> buildList;
        static int cloning;
        internal static int assetScope;
        const double Eps = 1e-5;

        static Engine() => Reset();

        internal static void Reset()
        {
            foreach (var g in objects) { g.destroyed = true; foreach (var c in g.components) c.destroyed = true; }
            objects.Clear(); components.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear(); pendingLoads.Clear();
            builders.Clear(); resources.Clear();
            ddolScene = new SceneData { name = "DontDestroyOnLoad" };
            activeScene = new SceneData { name = "" };
            buildingScene = null; buildList = null; cloning = 0; assetScope = 0;
            Time.Reset();
        }

        // ---- registry and lifecycle ----

        internal static void Register(GameObject go)
        {
            if (assetScope > 0) { go.isAsset = true; return; }
            go.sceneData = buildingScene ?? activeScene;
            objects.Add(go);
            components.Add(go.transformComponent);
            if (cloning > 0) go.deferAwake = true;
            if (buildingScene != null) { go.deferAwake = true; buildList.Add(go); }
        }

        static void Attach(GameObject go, Component c)
        {
            c.go = go;
            go.components.Add(c);
            if (!go.isAsset) components.Add(c);
        }

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (go.destroyed) throw new MissingReferenceException("GameObject " + go.name + " is gone; it was destroyed.");
            if (type == null || type.IsAbstract || !typeof(Component).IsAssignableFrom(type) || type == typeof(Transform))
            {
                Debug.LogError("AddComponent: cannot add a component of type '" + type + "' to " + go.name);
                return null;
            }
            foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true))
                if (!r.Required.IsAbstract && go.GetComponent(r.Required) == null) AddComponent(go, r.Required);
            Component c;
            try { c = (Component)Activator.CreateInstance(type, true); }
            catch (TargetInvocationException e) { throw e.InnerException ?? e; }
            Attach(go, c);
            Wake(c);
            return c;
        }

        static bool CanRun(GameObject go) => !go.isAsset && !go.destroyed && !go.deferAwake && go.activeInHierarchy;

        internal static void Wake(Component c)
        {
            var go = c.go;
            if (c.destroyed || go == null || !CanRun(go)) return;
            if (!c.awoken)
            {
                c.awoken = true;
                Call(c, "Awake");
                if (c.destroyed || !CanRun(go)) return;
            }
            if (c is Behaviour b && b.enabledValue && !b.live) b.SetLive(true);
        }

        internal static void Activate(GameObject go)
        {
            if (!CanRun(go)) return;
            foreach (var c in go.components.ToArray()) Wake(c);
            foreach (var child in go.transformComponent.children.ToArray()) if (child.go.active) Activate(child.go);
        }

        internal static void Deactivate(GameObject go)
        {
            foreach (var c in go.components.ToArray())
            {
                if (c is Behaviour b && b.live) b.SetLive(false);
                if (c is MonoBehaviour m) StopCoroutines(m, _ => true);
            }
            foreach (var child in go.transformComponent.children.ToArray()) Deactivate(child.go);
        }

        internal static void HierarchyChanged(GameObject go, bool wasActive)
        {
            bool now = go.activeInHierarchy;
            if (wasActive && !now) Deactivate(go);
            else if (!wasActive && now) Activate(go);
        }

        internal static void SetScene(GameObject go, SceneData scene)
        {
            if (go.isAsset) return;
            go.sceneData = scene;
            foreach (var child in go.transformComponent.children) SetScene(child.go, scene);
        }

        internal static void DontDestroyOnLoad(Object target)
        {
            var go = target as GameObject ?? (target as Component)?.go;
            if (go == null || go.isAsset || go.destroyed) return;
            SetScene(go.transformComponent.root.go, ddolScene);
        }

        static IEnumerable<GameObject> Subtree(GameObject go) =>
            new[] { go }.Concat(go.transformComponent.children.ToArray().SelectMany(c => Subtree(c.go)));

        internal static void QueueDestroy(Object obj) => destroyQueue.Add((obj, Time.scaledTime));

        internal static void DestroyNow(Object obj)
        {
            if (obj.destroyed) return;
            if (obj is GameObject go)
            {
                if (go.isAsset) { Debug.LogError("Destroy: " + go.name + " is a loaded asset and stays."); return; }
                var all = Subtree(go).ToList();
                foreach (var g in all)
                    foreach (var c in g.components.ToArray())
                        if (c is Behaviour b && b.live) b.SetLive(false);
                foreach (var g in all)
                    foreach (var c in g.components.ToArray())
                        if (c.awoken && !c.destroyed) Call(c, "OnDestroy");
                go.transformComponent.parentTransform?.children.Remove(go.transformComponent);
                go.transformComponent.parentTransform = null;
                foreach (var g in all)
                {
                    g.destroyed = true;
                    foreach (var c in g.components) ForgetComponent(c);
                }
            }
            else if (obj is Component comp)
            {
                if (comp is Transform) { Debug.LogError("Destroy: a Transform goes only with its GameObject."); return; }
                if (comp is Behaviour b && b.live) b.SetLive(false);
                if (comp.awoken) Call(comp, "OnDestroy");
                ForgetComponent(comp);
                comp.go?.components.Remove(comp);
            }
            else obj.destroyed = true;
        }

        static void ForgetComponent(Component c)
        {
            c.destroyed = true;
            if (c is Behaviour b) b.live = false;
            if (c is MonoBehaviour m) { StopCoroutines(m, _ => true); CancelInvokes(m, null); }
        }

        // ---- messages ----

        static MethodInfo FindMethod(Type type, string name, int argCount, object arg)
        {
            var key = (type, name, argCount);
            if (!methodCache.TryGetValue(key, out var found))
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (var t = type; t != null && t != typeof(MonoBehaviour) && found == null; t = t.BaseType)
                {
                    var ms = t.GetMethods(flags).Where(m => m.Name == name && !m.IsGenericMethodDefinition).ToArray();
                    found = ms.FirstOrDefault(m => m.GetParameters().Length == argCount) ?? ms.FirstOrDefault(m => m.GetParameters().Length == 0);
                }
                methodCache[key] = found;
            }
            if (found != null && found.GetParameters().Length == 1 && arg != null && !found.GetParameters()[0].ParameterType.IsInstanceOfType(arg)) return null;
            return found;
        }

        // Calls a message on a MonoBehaviour by name (any access); exceptions are logged. Returns whether it had the method.
        internal static bool Call(Component c, string name, object arg = null, bool hasArg = false)
        {
            if (!(c is MonoBehaviour mb)) return false;
            var m = FindMethod(c.GetType(), name, hasArg ? 1 : 0, arg);
            if (m == null) return false;
            try
            {
                var r = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { arg });
                // Any message method that returns an IEnumerator is started as a coroutine here,
                // Awake and Update included, whereas Unity does not run Awake or Update as
                // coroutines.
                if (r is IEnumerator e && !mb.destroyed && CanRun(mb.go)) StartCoroutine(mb, e);
            }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
            catch (Exception e) { Debug.LogException(e); }
            return true;
        }

        internal static bool SendMessage(GameObject go, string name, object value)
        {
            if (go.destroyed || go.isAsset || !go.activeInHierarchy) return false;
            bool any = false;
            foreach (var c in go.components.ToArray())
                if (!c.destroyed && c is MonoBehaviour) any |= Call(c, name, value, value != null);
            return any;
        }

        static void Broadcast(string name, object arg, bool hasArg, Func<MonoBehaviour, bool> filter)
        {
            int count = components.Count;
            for (int i = 0; i < count; i++)
                if (components[i] is MonoBehaviour m && !m.destroyed && filter(m)) Call(m, name, arg, hasArg);
        }

        internal static void ApplicationMessage(string name, object arg, bool hasArg) => Broadcast(name, arg, hasArg, m => m.live);

        internal static void TriggerEnter(Collider trigger, Collider other)
        {
            if (!trigger || !other || !trigger.gameObject.activeInHierarchy || !other.gameObject.activeInHierarchy) return;
            foreach (var c in trigger.go.components.ToArray()) if (!c.destroyed) Call(c, "OnTriggerEnter", other, true);
            foreach (var c in other.go.components.ToArray()) if (!c.destroyed) Call(c, "OnTriggerEnter", trigger, true);
        }

        // ---- coroutines and Invoke ----

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            if (routine == null) { Debug.LogError("StartCoroutine: routine is null"); return null; }
            if (owner.destroyed || !CanRun(owner.go))
            {
                Debug.LogError("StartCoroutine: " + owner.name + " is inactive, so nothing runs.");
                return null;
            }
            var co = new Coroutine { owner = owner, root = routine };
            co.stack.Push(routine);
            coroutines.Add(co);
            Step(co);
            return co;
        }

        static void Step(Coroutine co)
        {
            co.waiting = null;
            while (!co.done)
            {
                if (co.stack.Count == 0) { co.done = true; return; }
                var top = co.stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); co.done = true; return; }
                if (co.done) return;
                if (!moved) { co.stack.Pop(); continue; }
                co.readyFrame = Time.frameCount + 1;
                switch (top.Current)
                {
                    case WaitForSeconds w: { double until = Time.scaledTime + w.seconds; co.waiting = () => Time.scaledTime + Eps >= until; return; }
                    case Coroutine inner: co.waiting = () => inner.done; return;
                    case AsyncOperation op: co.waiting = () => op.isDone; return;
                    case IEnumerator nested: co.stack.Push(nested); continue;
                    default: return;
                }
            }
        }

        internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> match)
        {
            foreach (var co in coroutines) if (co.owner == owner && !co.done && match(co)) co.done = true;
        }

        internal static void AddInvoke(MonoBehaviour target, string name, float delay)
        {
            if (target.destroyed) return;
            invokes.Add(new InvokeEntry { target = target, name = name, due = Time.scaledTime + delay });
        }

        internal static void CancelInvokes(MonoBehaviour target, string name)
        {
            foreach (var e in invokes) if (e.target == target && (name == null || e.name == name)) e.cancelled = true;
        }

        static void RunInvokes()
        {
            if (Time.timeScale == 0f) return;
            foreach (var e in invokes.ToArray())
            {
                if (e.cancelled || Time.scaledTime + Eps < e.due) continue;
                if (e.target.destroyed) { e.cancelled = true; continue; }
                e.cancelled = true;
                var m = FindMethod(e.target.GetType(), e.name, 0, null);
                if (m == null || m.GetParameters().Length != 0)
                    Debug.LogError("Invoke: " + e.target.GetType().Name + " has no method " + e.name + " to call.");
                else Call(e.target, e.name);
            }
        }

        // ---- frame loop ----

        internal static void Frame(float step)
        {
            Time.frameCount++;
            Time.unscaledDeltaTime = step;
            Time.deltaTime = step * Time.timeScale;
            Time.scaledTime += Time.deltaTime;
            Time.unscaledClock += step;
            ApplyPendingLoads();

            for (int i = 0; i < components.Count; i++)
                if (components[i] is MonoBehaviour m && m.live && !m.started && !m.destroyed) { m.started = true; Call(m, "Start"); }

            int count = components.Count;
            // Catch-up is capped at ten FixedUpdate calls per frame, after which the fixed clock
            // jumps to the scaled time, whereas Unity limits catch-up by clamping the frame's time
            // to Time.maximumDeltaTime.
            for (int n = 0; n < 10 && Time.fixedClock + Time.fixedDeltaTime <= Time.scaledTime + 1e-6; n++)
            {
                Time.fixedClock += Time.fixedDeltaTime;
                Broadcast("FixedUpdate", null, false, m => m.live && m.started);
            }
            if (Time.fixedClock + Time.fixedDeltaTime <= Time.scaledTime) Time.fixedClock = Time.scaledTime;

            Broadcast("Update", null, false, m => m.live && m.started);

            foreach (var co in coroutines.ToArray())
                if (!co.done && Time.frameCount >= co.readyFrame && (co.waiting == null || co.waiting())) Step(co);

            RunInvokes();

            count = components.Count;
            for (int i = 0; i < count; i++) if (components[i] is NavMeshAgent a && a.live) a.EngineUpdate();
            for (int i = 0; i < count; i++) if (components[i] is Animator a && a.live) a.EngineUpdate();

            Broadcast("LateUpdate", null, false, m => m.live && m.started);

            for (int pass = 0; pass < 10; pass++)
            {
                var due = destroyQueue.Where(d => d.due <= Time.scaledTime + Eps).ToList();
                if (due.Count == 0) break;
                destroyQueue.RemoveAll(d => d.due <= Time.scaledTime + Eps);
                foreach (var d in due) if (!d.obj.destroyed) DestroyNow(d.obj);
            }

            objects.RemoveAll(g => g.destroyed);
            components.RemoveAll(c => c.destroyed);
            coroutines.RemoveAll(c => c.done);
            invokes.RemoveAll(e => e.cancelled);
            PlayerPrefs.Flush();
        }

        // ---- scenes ----

        internal static AsyncOperation QueueLoad(string name, LoadSceneMode mode)
        {
            if (name == null || !builders.ContainsKey(name))
            {
                Debug.LogError("LoadScene: no scene is registered under " + name + ".");
                return null;
            }
            var op = new AsyncOperation();
            pendingLoads.Add(new PendingLoad { name = name, mode = mode, op = op });
            return op;
        }

        static void ApplyPendingLoads()
        {
            var loads = pendingLoads.ToArray();
            pendingLoads.Clear();
            foreach (var load in loads) LoadNow(load);
        }

        static void LoadNow(PendingLoad load)
        {
            if (load.mode == LoadSceneMode.Single)
            {
                foreach (var g in objects.ToArray())
                    if (!g.destroyed && g.transformComponent.parentTransform == null && g.sceneData != ddolScene) DestroyNow(g);
            }
            var scene = new SceneData { name = load.name };
            if (load.mode == LoadSceneMode.Single) activeScene = scene;
            var outerScene = buildingScene;
            var outerList = buildList;
            var list = buildList = new List<GameObject>();
            buildingScene = scene;
            try { builders[load.name](); }
            catch (Exception e) { Debug.LogException(e); }
            finally { buildingScene = outerScene; buildList = outerList; }
            foreach (var g in list) g.deferAwake = false;
            foreach (var g in list)
                if (CanRun(g)) foreach (var c in g.components.ToArray()) Wake(c);
            load.op.done = true;
        }

        // ---- lookups ----

        internal static IEnumerable<Object> FindObjects(Type type)
        {
            if (type == typeof(GameObject)) return objects.Where(g => g.ActiveForLookup()).ToList();
            return components.Where(c => !c.destroyed && type.IsInstanceOfType(c) && c.go.ActiveForLookup()).ToList();
        }

        internal static GameObject FindGameObject(string path)
        {
            if (string.IsNullOrEmpty(path)) return null;
            bool rootOnly = path.StartsWith("/");
            var parts = path.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return null;
            foreach (var g in objects)
            {
                if (!g.ActiveForLookup() || g.name != parts[parts.Length - 1]) continue;
                var t = g.transformComponent.parentTransform;
                bool ok = true;
                for (int i = parts.Length - 2; i >= 0 && ok; i--, t = t?.parentTransform) ok = t != null && t.name == parts[i];
                if (ok && (!rootOnly || t == null)) return g;
            }
            return null;
        }

        // ---- Instantiate ----

        internal static Object Instantiate(Object original, Transform parent, Vector3? position, Quaternion? rotation)
        {
            if (original == null) throw new ArgumentException("Instantiate: nothing to copy.");
            var src = original as GameObject ?? (original as Component)?.go;
            if (src == null) return original.CloneObject();
            var map = new Dictionary<Object, Object>();
            GameObject root;
            cloning++;
            try
            {
                root = CloneTree(src, map);
                foreach (var pair in map)
                    if (pair.Key is Component from && !(from is Transform)) CopyComponent(from, (Component)pair.Value, map);
                root.name = src.name + "(Clone)";
                if (parent != null)
                {
                    root.transformComponent.parentTransform = parent;
                    parent.children.Add(root.transformComponent);
                    SetScene(root, parent.go.sceneData);
                }
                var t = root.transformComponent;
                if (position.HasValue) { t.position = position.Value; t.rotation = rotation.Value; }
                else if (parent == null) { t.position = src.transformComponent.position; t.rotation = src.transformComponent.rotation; }
            }
            finally { cloning--; }
            if (buildingScene == null && cloning == 0)
            {
                foreach (var g in Subtree(root)) g.deferAwake = false;
                if (root.activeInHierarchy) Activate(root);
            }
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var g = new GameObject(src.name, true) { active = src.active, layer = src.layer, tag = src.tag };
            map[src] = g;
            map[src.transformComponent] = g.transformComponent;
            g.transformComponent.CopyLocal(src.transformComponent);
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                Component copy;
                try { copy = (Component)Activator.CreateInstance(c.GetType(), true); }
                catch (TargetInvocationException e) { throw e.InnerException ?? e; }
                Attach(g, copy);
                map[c] = copy;
            }
            foreach (var child in src.transformComponent.children)
            {
                if (child.destroyed) continue;
                var cc = CloneTree(child.go, map).transformComponent;
                cc.parentTransform = g.transformComponent;
                g.transformComponent.children.Add(cc);
            }
            return g;
        }

        static void CopyComponent(Component from, Component to, Dictionary<Object, Object> map)
        {
            if (from is Behaviour fb) ((Behaviour)to).enabledValue = fb.enabledValue;
            CopyFields(from, to, map, 0, !(from is MonoBehaviour));
            to.OnCloned(from, map);
        }

        // Unity-like serialized copy: engine components copy all their fields; scripts and [Serializable] classes copy
        // their public and [SerializeField] fields of types Unity serializes (a Dictionary, say, keeps the clone's own value).
        static void CopyFields(object from, object to, Dictionary<Object, Object> map, int depth, bool builtin)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (var t = from.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(flags))
                {
                    if (typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    if (!builtin && (f.IsInitOnly || f.IsDefined(typeof(NonSerializedAttribute)) || !(f.IsPublic || f.IsDefined(typeof(SerializeField))) || !Serialized(f.FieldType))) continue;
                    f.SetValue(to, CopyValue(f.GetValue(from), map, depth));
                }
        }

        static bool Serialized(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serialized(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serialized(t.GetGenericArguments()[0]);
            if (t.Assembly == typeof(object).Assembly) return false;
            return t.IsValueType && t.Assembly == typeof(Object).Assembly || t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && !t.IsInterface;
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
        {
            switch (v)
            {
                // A null field of a [Serializable] class type stays null in the clone, whereas
                // Unity's serialized copy fills such a field with a new instance.
                case null: return null;
                case Object o: return map.TryGetValue(o, out var m) ? m : o;
                case string _: return v;
                case Array a:
                {
                    var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                    for (int i = 0; i < a.Length; i++) copy.SetValue(CopyValue(a.GetValue(i), map, depth), i);
                    return copy;
                }
            }
            var type = v.GetType();
            // A struct is copied as a whole, so a List or class instance inside it is shared by
            // original and clone, and an object reference inside it is not remapped to the clone;
            // Unity's serialized copy gives the clone its own values and remaps such references.
            if (type.IsValueType) return v;
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)v) list.Add(CopyValue(item, map, depth));
                return list;
            }
            // Nested [Serializable] classes are copied only seven levels deep, and below that the
            // clone shares the original's instance, whereas Unity's serializer allows ten levels
            // and gives the clone its own instances.
            if (depth < 7 && Serialized(type) && type.GetConstructor(Type.EmptyTypes) != null)
            {
                var copy = Activator.CreateInstance(type);
                CopyFields(v, copy, map, depth + 1, false);
                return copy;
            }
            return v;
        }
    }

    public class MissingReferenceException : Exception
    {
        public MissingReferenceException(string message) : base(message) { }
    }
}
