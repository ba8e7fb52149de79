// Stand-in for the Unity engine: the player loop. Engine is what the host and the tests drive
// (it has no Unity counterpart): frame steps, lifecycle messages, coroutines, deferred Destroy,
// Instantiate (prefab builders and clones), scene loading, injected input and GUI.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Runs a simulated player loop that a host or test advances by calling Step with a frame time.
    /// Register records new GameObjects, and Wake sends Awake and OnEnable; it holds them back
    /// while a scene or a clone is being built, so EndBuild wakes the whole hierarchy at once. Each
    /// Step runs input, then Start, queued Later actions, Update, due coroutines, LateUpdate, OnGUI
    /// and the keyboard close in that order. Queued Destroys run after all of these, and a pending
    /// LoadLevel request runs last. Touches, Escape, keyboard text and GUI presses are injected
    /// through the public methods and take effect in the next Step.
    /// </summary>
    public static class Engine
    {
        static readonly List<GameObject> objects = new List<GameObject>();
        static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
        static readonly List<Coroutine> coroutines = new List<Coroutine>();
        static readonly List<Object> destroyQueue = new List<Object>();
        static List<Action> later = new List<Action>();
        static readonly List<GameObject> built = new List<GameObject>();
        static int buildDepth;
        static bool prefabMode, loadPending;

        internal static int frame;
        internal static double clock, delta;

        /// <summary>Builds scene 0 (registered by the host); run by LoadScene and Application.LoadLevel(0).</summary>
        public static Action SceneLoader;
        /// <summary>Folder of Application.persistentDataPath (PlayerPrefs file and others).</summary>
        public static string DataPath = Environment.GetEnvironmentVariable("GAME_DATA_DIR") is string d && d != ""
            ? d : Path.Combine(Directory.GetCurrentDirectory(), "gamedata");
        /// <summary>Overrides Application.systemLanguage when set.</summary>
        public static SystemLanguage? Language;

        // ------------------------------------------------------------------ frame

        /// <summary>One frame: clock, input, Start, Later actions, Update, coroutines, LateUpdate, OnGUI, Destroys, LoadLevel.</summary>
        public static void Step(float seconds)
        {
            frame++;
            delta = seconds;
            clock += seconds;
            var actions = later;
            later = new List<Action>();
            InputFrame();

            behaviours.RemoveAll(b => b.destroyed);
            var bs = behaviours.ToArray();
            foreach (var b in bs)
                if (b.live && !b.destroyed && !b.started)
                {
                    b.started = true;
                    var e = Call(b, "Start") as IEnumerator;
                    if (e != null && b.live && !b.destroyed) StartCoroutine(b, e, null);
                }
            // Answers from outside (network, plugins) come after the Start of what was created before.
            foreach (var a in actions)
            {
                try { a(); } catch (Exception e) { Debug.LogException(e); }
            }
            foreach (var b in bs) if (b.live && b.started && !b.destroyed) Call(b, "Update");

            foreach (var co in coroutines.ToArray())
                if (!co.done && frame > co.waitFrame && clock + 1e-6 >= co.resumeAt && (co.waitCo == null || co.waitCo.done))
                {
                    co.waitCo = null;
                    co.resumeAt = 0;
                    Advance(co);
                }
            coroutines.RemoveAll(c => c.done);

            foreach (var b in bs) if (b.live && b.started && !b.destroyed) Call(b, "LateUpdate");
            RunGUI();
            KeyboardFrame();
            ProcessDestroys();
            if (loadPending) LoadScene();
        }

        /// <summary>Queues an action for the start of the next Step.</summary>
        public static void Later(Action a) { later.Add(a); }

        /// <summary>Destroys every object not marked DontDestroyOnLoad (with callbacks), then runs SceneLoader.</summary>
        public static void LoadScene()
        {
            loadPending = false;
            foreach (var g in objects.ToArray())
                if (!g.destroyed && g.transform.parentT == null && !g.dontDestroyOnLoad) DestroyNow(g);
            objects.RemoveAll(o => o.destroyed);
            if (SceneLoader == null) return;
            BeginBuild();
            try { SceneLoader(); } finally { EndBuild(); }
        }
        internal static void RequestLoad(int level)
        {
            if (level != 0) Debug.LogWarning("Application.LoadLevel(" + level + "): only scene 0 exists");
            // The load goes ahead for any level number and always rebuilds scene 0 through
            // SceneLoader, whereas Unity loads the scene with that build index.
            loadPending = true;
        }

        /// <summary>For tests: forgets every object (no callbacks), input, keyboard, GUI, Later queue, clock. Keeps Resources and SceneLoader.</summary>
        public static void Reset()
        {
            foreach (var g in objects)
            {
                foreach (var c in g.components) c.destroyed = true;
                g.destroyed = true;
            }
            objects.Clear(); behaviours.Clear(); coroutines.Clear(); destroyQueue.Clear(); later.Clear(); built.Clear();
            buildDepth = 0; prefabMode = false; loadPending = false;
            frame = 0; clock = 0; delta = 0;
            fingers.Clear(); Input.frameTouches = new Touch[0]; Input.mouse = Vector3.zero; Input.mouseHeld = false;
            escapePending = false; Input.escapeDown = false; Input.escapeUp = false;
            TouchScreenKeyboard.last = null;
            GuiLines.Clear(); guiPress = null; guiFields.Clear();
            GUI.color = Color.white; GUI.enabled = true;
            Debug.Errors.Clear();
            PlayerPrefs.Forget();
        }

        /// <summary>All objects of the scene (active or not; prefab templates excluded).</summary>
        public static IEnumerable<GameObject> AllLiveObjects() { return objects.Where(o => !o.destroyed).ToArray(); }

        // ------------------------------------------------------------------ objects and lifecycle

        internal static void Register(GameObject g)
        {
            if (prefabMode) { g.isPrefab = true; return; }
            objects.Add(g);
            if (buildDepth > 0) { g.building = true; built.Add(g); }
        }

        internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(o => !o.destroyed); }

        internal static Component AddComponent(GameObject g, Type type, bool attachHook)
        {
            if (ReferenceEquals(g, null) || g.destroyed) throw new MissingReferenceException("AddComponent on a destroyed GameObject");
            if (type == typeof(Transform)) return g.transform;
            if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
                throw new ArgumentException("AddComponent: " + type + " is not a concrete Component");
            Component c;
            try { c = (Component)Activator.CreateInstance(type, true); }
            catch (TargetInvocationException e) { throw e.InnerException ?? e; }
            c.go = g;
            FillSerializedDefaults(c);
            g.components.Add(c);
            var mb = c as MonoBehaviour;
            if (mb != null && !g.isPrefab) behaviours.Add(mb);
            if (attachHook) c.OnAttached();
            if (mb != null) Wake(mb);
            return c;
        }

        // Unity's serializer never leaves serialized strings, arrays or lists of a script null.
        static void FillSerializedDefaults(Component c)
        {
            for (var t = c.GetType(); t != null && t.Assembly != typeof(Engine).Assembly; t = t.BaseType)
                foreach (var f in t.GetFields(AnyInstance))
                {
                    if (f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0) continue;
                    if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                    if (f.GetValue(c) != null) continue;
                    var ft = f.FieldType;
                    if (ft == typeof(string)) f.SetValue(c, "");
                    else if (ft.IsArray) f.SetValue(c, Array.CreateInstance(ft.GetElementType(), 0));
                    else if (ft.IsGenericType && ft.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(ft));
                }
        }

        internal static void Wake(MonoBehaviour mb)
        {
            var g = mb.go;
            if (mb.destroyed || g == null || g.isPrefab || g.building || !g.activeInHierarchy) return;
            if (!mb.awoken) { mb.awoken = true; Call(mb, "Awake"); }
            if (mb.enabled && !mb.live && !mb.destroyed && g.activeInHierarchy) { mb.live = true; Call(mb, "OnEnable"); }
        }

        internal static void Sleep(MonoBehaviour mb)
        {
            if (!mb.live) return;
            mb.live = false;
            Call(mb, "OnDisable");
        }

        internal static void Propagate(GameObject g, bool was, bool now)
        {
            if (was == now || g.isPrefab || g.building || g.destroyed) return;
            foreach (var mb in g.components.OfType<MonoBehaviour>().ToArray())
            {
                if (now) Wake(mb);
                else { Sleep(mb); StopCoroutines(mb, null); }
            }
            foreach (var child in g.transform.children.ToArray())
                Propagate(child.go, child.go.activeFlag && was, child.go.activeInHierarchy);
        }

        static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();
        const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        static MethodInfo Message(Type type, string name)
        {
            MethodInfo mi;
            if (methodCache.TryGetValue((type, name), out mi)) return mi;
            for (var t = type; mi == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                mi = t.GetMethod(name, AnyInstance, null, Type.EmptyTypes, null);
            return methodCache[(type, name)] = mi;
        }

        static object Call(MonoBehaviour mb, string message)
        {
            var mi = Message(mb.GetType(), message);
            return mi == null ? null : Invoke(mb, mi, null);
        }

        static object Invoke(MonoBehaviour mb, MethodInfo mi, object[] args)
        {
            try { return mi.Invoke(mb, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e, mb); }
            catch (Exception e) { Debug.LogException(e, mb); }
            return null;
        }

        static MethodInfo ByName(Type type, string name, bool withArg)
        {
            for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                var mi = t.GetMethods(AnyInstance).FirstOrDefault(m => m.Name == name && m.GetParameters().Length == (withArg ? 1 : 0))
                      ?? t.GetMethods(AnyInstance).FirstOrDefault(m => m.Name == name && m.GetParameters().Length <= 1);
                if (mi != null) return mi;
            }
            return null;
        }

        // ------------------------------------------------------------------ destroy

        internal static void QueueDestroy(Object o)
        {
            if (ReferenceEquals(o, null) || o.destroyed) return;
            if (!destroyQueue.Any(x => ReferenceEquals(x, o))) destroyQueue.Add(o);
        }

        static void ProcessDestroys()
        {
            while (destroyQueue.Count > 0)
            {
                var list = destroyQueue.ToArray();
                destroyQueue.Clear();
                foreach (var o in list) DestroyNow(o);
            }
            objects.RemoveAll(o => o.destroyed);
        }

        internal static void DestroyNow(Object o)
        {
            if (ReferenceEquals(o, null) || o.destroyed) return;
            var g = o as GameObject;
            if (g != null) { DestroyTree(g); return; }
            if (o is Transform) { Debug.LogError("Can't destroy Transform component of " + o.name); return; }
            var c = o as Component;
            if (c != null)
            {
                var mb = c as MonoBehaviour;
                if (mb != null) { Sleep(mb); StopCoroutines(mb, null); if (mb.awoken && !mb.destroyed) Call(mb, "OnDestroy"); }
                c.destroyed = true;
                if (c.go != null) c.go.components.Remove(c);
                return;
            }
            o.destroyed = true;
        }

        static void DestroyTree(GameObject g)
        {
            var tree = g.Descendants(true).ToList();
            if (g.activeInHierarchy)
                foreach (var x in tree) foreach (var mb in x.components.OfType<MonoBehaviour>().ToArray()) Sleep(mb);
            foreach (var x in tree)
                foreach (var mb in x.components.OfType<MonoBehaviour>().ToArray())
                {
                    StopCoroutines(mb, null);
                    if (mb.awoken && !mb.destroyed) Call(mb, "OnDestroy");
                }
            foreach (var x in tree)
            {
                foreach (var c in x.components) c.destroyed = true;
                x.destroyed = true;
            }
            var p = g.tr.parentT;
            if (p != null) { p.children.Remove(g.tr); g.tr.parentT = null; }
        }

        // ------------------------------------------------------------------ find

        internal static GameObject Find(string name)
        {
            if (name.Contains("/"))
            {
                var parts = name.Trim('/').Split(new[] { '/' }, 2);
                foreach (var r in objects.Where(x => !x.destroyed && x.transform.parentT == null && x.name == parts[0]))
                {
                    var t = parts.Length > 1 ? r.transform.Find(parts[1]) : r.transform;
                    if (t != null && t.go.activeInHierarchy) return t.go;
                }
                return null;
            }
            return objects.FirstOrDefault(x => !x.destroyed && x.name == name && x.activeInHierarchy);
        }

        internal static Object[] FindObjectsOfType(Type type)
        {
            var active = objects.Where(x => !x.destroyed && x.activeInHierarchy);
            IEnumerable<Object> found;
            if (type.IsAssignableFrom(typeof(GameObject)) && !typeof(Component).IsAssignableFrom(type)) found = active;
            else if (typeof(Component).IsAssignableFrom(type)) found = active.SelectMany(x => x.components).Where(c => !c.destroyed && type.IsInstanceOfType(c));
            else found = Enumerable.Empty<Object>();
            var list = found.ToList();
            var arr = (Object[])Array.CreateInstance(typeof(Object).IsAssignableFrom(type) ? type : typeof(Object), list.Count);
            for (int i = 0; i < list.Count; i++) arr[i] = list[i];
            return arr;
        }

        // ------------------------------------------------------------------ instantiate, prefabs

        static void BeginBuild() { buildDepth++; }

        static void EndBuild()
        {
            if (--buildDepth > 0) return;
            var list = built.ToArray();
            built.Clear();
            foreach (var g in list) g.building = false;
            foreach (var g in list)
                if (!g.destroyed && g.activeInHierarchy)
                    foreach (var mb in g.components.OfType<MonoBehaviour>().ToArray()) Wake(mb);
        }

        internal static GameObject BuildTemplate(Func<GameObject> build)
        {
            bool saved = prefabMode;
            prefabMode = true;
            try
            {
                var g = build();
                g.prefabBuilder = build;
                return g;
            }
            finally { prefabMode = saved; }
        }

        internal static Object Instantiate(Object original)
        {
            if (ReferenceEquals(original, null) || original.destroyed)
                throw new ArgumentException("The Object you want to instantiate is null.");
            var src = original as GameObject ?? (original is Component ? ((Component)original).go : null);
            if (src == null) return original.ShallowCopy();
            var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy;
            BeginBuild();
            try
            {
                if (src.isPrefab && src.prefabBuilder != null)
                {
                    // A prefab with a builder is rebuilt by running the builder again rather than
                    // by copying the template, so changes made to the template after BuildTemplate
                    // returned do not reach the clone. Unity copies the prefab's current
                    // serialized state. Components are then matched to the template only by
                    // position and type.
                    copy = src.prefabBuilder();
                    MapByStructure(src, copy, map);
                }
                else
                {
                    var pairs = new List<KeyValuePair<Component, Component>>();
                    copy = CloneTree(src, null, map, pairs);
                    foreach (var p in pairs) CopyFields(p.Key, p.Value, map);
                    copy.transform.localPosition = src.transform.position;
                    copy.transform.localRotation = src.transform.rotation;
                }
                copy.name = src.name + "(Clone)";
            }
            finally { EndBuild(); }
            if (original is GameObject) return copy;
            Object mapped;
            return map.TryGetValue(original, out mapped) ? mapped : null;
        }

        static void MapByStructure(GameObject a, GameObject b, Dictionary<Object, Object> map)
        {
            map[a] = b;
            for (int i = 0; i < a.components.Count && i < b.components.Count; i++)
                if (a.components[i].GetType() == b.components[i].GetType()) map[a.components[i]] = b.components[i];
            var ac = a.transform.children; var bc = b.transform.children;
            for (int i = 0; i < ac.Count && i < bc.Count; i++) MapByStructure(ac[i].go, bc[i].go, map);
        }

        static GameObject CloneTree(GameObject s, Transform parent, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var d = new GameObject(s.name) { tag = s.tag, layer = s.layer };
            d.activeFlag = s.activeFlag;
            map[s] = d;
            map[s.transform] = d.transform;
            d.transform.AttachRaw(parent);
            d.transform.localPosition = s.transform.localPosition;
            d.transform.localRotation = s.transform.localRotation;
            d.transform.localScale = s.transform.localScale;
            foreach (var c in s.components.ToArray())
            {
                if (c is Transform || c.destroyed) continue;
                var nc = AddComponent(d, c.GetType(), false);
                map[c] = nc;
                pairs.Add(new KeyValuePair<Component, Component>(c, nc));
            }
            foreach (var child in s.transform.children.ToArray()) CloneTree(child.go, d.transform, map, pairs);
            return d;
        }

        // Copies what Unity would serialize: public or [SerializeField] fields of game types, all
        // non-[NonSerialized] fields of the stand-in's own types; references into the cloned
        // hierarchy are remapped.
        static void CopyFields(object s, object d, Dictionary<Object, Object> map)
        {
            if (s is Behaviour) ((Behaviour)d).SetEnabledRaw(((Behaviour)s).enabled);
            for (var t = s.GetType(); t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                CopyDeclaredFields(t, s, d, map, 0);
        }

        static void CopyDeclaredFields(Type t, object s, object d, Dictionary<Object, Object> map, int depth)
        {
            bool own = t.Assembly == typeof(Engine).Assembly;
            foreach (var f in t.GetFields(AnyInstance))
            {
                if ((f.Attributes & FieldAttributes.NotSerialized) != 0 || f.IsInitOnly || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                if (!own && !f.IsPublic && !f.IsDefined(typeof(SerializeField), false)) continue;
                object v;
                if (CopyValue(f.GetValue(s), f.FieldType, map, own, depth, out v)) f.SetValue(d, v);
            }
        }

        static bool CopyValue(object v, Type type, Dictionary<Object, Object> map, bool own, int depth, out object result)
        {
            result = v;
            if (v == null) return own || typeof(Object).IsAssignableFrom(type);
            var o = v as Object;
            if (o != null)
            {
                Object m;
                if (map.TryGetValue(o, out m)) result = m;
                else if (o is Material && own) result = o.ShallowCopy();
                return true;
            }
            var vt = v.GetType();
            if (vt.IsValueType || v is string) return true;
            if (vt.IsArray)
            {
                var a = (Array)v;
                var na = Array.CreateInstance(vt.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    object e;
                    na.SetValue(CopyValue(a.GetValue(i), vt.GetElementType(), map, own, depth + 1, out e) ? e : a.GetValue(i), i);
                }
                result = na;
                return true;
            }
            if (vt.IsGenericType && vt.GetGenericTypeDefinition() == typeof(List<>))
            {
                var et = vt.GetGenericArguments()[0];
                var nl = (IList)Activator.CreateInstance(vt);
                foreach (var x in (IList)v)
                {
                    object e;
                    nl.Add(CopyValue(x, et, map, own, depth + 1, out e) ? e : x);
                }
                result = nl;
                return true;
            }
            if ((vt.Attributes & TypeAttributes.Serializable) != 0 && depth < 7 && !(vt.Namespace ?? "").StartsWith("System"))
            {
                var ctor = vt.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null);
                var copy = ctor != null ? ctor.Invoke(null) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(vt);
                for (var t = vt; t != null && t != typeof(object); t = t.BaseType) CopyDeclaredFields(t, v, copy, map, depth + 1);
                result = copy;
                return true;
            }
            return own;
        }

        // ------------------------------------------------------------------ coroutines

        internal static Coroutine DoneCoroutine() { return new Coroutine { done = true }; }

        internal static IEnumerator InvokeForCoroutine(MonoBehaviour mb, string name, object value)
        {
            var mi = ByName(mb.GetType(), name, value != null);
            if (mi == null || !typeof(IEnumerator).IsAssignableFrom(mi.ReturnType))
            {
                Debug.LogError("Coroutine '" + name + "' couldn't be started!");
                return null;
            }
            return Invoke(mb, mi, mi.GetParameters().Length == 1 ? new[] { value } : null) as IEnumerator;
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string name)
        {
            if (routine == null) throw new NullReferenceException("StartCoroutine: routine is null");
            if (owner.destroyed || owner.go == null || owner.go.isPrefab || !owner.go.activeInHierarchy)
            {
                // This stub logs a warning and hands back an already finished Coroutine, so a
                // caller that yields it continues at once. Unity logs this as an error and returns
                // null.
                Debug.LogWarning("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return DoneCoroutine();
            }
            var co = new Coroutine { owner = owner, methodName = name };
            co.stack.Add(routine);
            coroutines.Add(co);
            Advance(co);
            return co;
        }

        static void Advance(Coroutine co)
        {
            co.running = true;
            try
            {
                while (!co.done)
                {
                    var top = co.stack[co.stack.Count - 1];
                    bool more;
                    try { more = top.MoveNext(); }
                    catch (Exception e) { Debug.LogException(e, co.owner); co.done = true; break; }
                    if (co.done) break;
                    if (!more)
                    {
                        co.stack.RemoveAt(co.stack.Count - 1);
                        if (co.stack.Count == 0) co.done = true;
                        continue;
                    }
                    var y = top.Current;
                    co.waitFrame = frame;
                    if (y is IEnumerator) { co.stack.Add((IEnumerator)y); continue; }
                    var c = y as Coroutine;
                    if (c != null) { if (c.done) continue; co.waitCo = c; break; }
                    var w = y as WaitForSeconds;
                    if (w != null) co.resumeAt = clock + w.seconds;
                    // Any other yielded value (null, WaitForEndOfFrame, WaitForFixedUpdate, an
                    // AsyncOperation and so on) waits exactly one Step. In Unity,
                    // WaitForEndOfFrame resumes at the end of the same frame, WaitForFixedUpdate
                    // resumes after the next fixed step, and an AsyncOperation resumes only once
                    // it has finished.
                    break;
                }
            }
            finally
            {
                co.running = false;
                if (co.done) DisposeStack(co);
            }
        }

        static void DisposeStack(Coroutine co)
        {
            for (int i = co.stack.Count - 1; i >= 0; i--)
            {
                try { (co.stack[i] as IDisposable)?.Dispose(); } catch (Exception e) { Debug.LogException(e, co.owner); }
            }
            co.stack.Clear();
        }

        internal static void StopCoroutines(MonoBehaviour owner, string name)
        {
            foreach (var co in coroutines.ToArray())
                if (ReferenceEquals(co.owner, owner) && !co.done && (name == null || co.methodName == name))
                {
                    co.done = true;
                    if (!co.running) DisposeStack(co);
                }
        }

        // ------------------------------------------------------------------ input

        class Finger { public int id; public Vector2 pos, last; public bool began, up; }
        static readonly List<Finger> fingers = new List<Finger>();
        static bool escapePending;

        /// <summary>Finger down: Began is reported in the next Step.</summary>
        public static void TouchDown(int fingerId, Vector2 screenPos)
        {
            fingers.RemoveAll(f => f.id == fingerId && f.up && !f.began);
            if (fingers.Any(f => f.id == fingerId && !f.up)) { TouchMove(fingerId, screenPos); return; }
            fingers.Add(new Finger { id = fingerId, pos = screenPos, last = screenPos });
        }
        public static void TouchMove(int fingerId, Vector2 screenPos)
        {
            foreach (var f in fingers) if (f.id == fingerId && !f.up) f.pos = screenPos;
        }
        /// <summary>Finger up: Ended is reported in the next Step (or the one after, if Began is still pending).</summary>
        public static void TouchUp(int fingerId)
        {
            foreach (var f in fingers) if (f.id == fingerId) f.up = true;
        }
        /// <summary>Escape (Android back): GetKeyDown in the next Step, GetKeyUp in the one after.</summary>
        public static void PressEscape() { escapePending = true; }

        static void InputFrame()
        {
            var list = new List<Touch>();
            foreach (var f in fingers.ToArray())
            {
                TouchPhase ph;
                if (!f.began) { f.began = true; ph = TouchPhase.Began; }
                else if (f.up) { ph = TouchPhase.Ended; fingers.Remove(f); }
                else ph = f.pos == f.last ? TouchPhase.Stationary : TouchPhase.Moved;
                // tapCount is always 1, and no Canceled phase is ever produced. Unity counts quick
                // successive taps in tapCount and can report Canceled touches.
                list.Add(new Touch { fingerId = f.id, position = f.pos, deltaPosition = f.pos - f.last, phase = ph, tapCount = 1 });
                f.last = f.pos;
            }
            Input.frameTouches = list.ToArray();
            var first = list.FirstOrDefault(t => t.fingerId == 0);
            if (list.Any(t => t.fingerId == 0)) Input.mouse = first.position;
            Input.mouseHeld = list.Any(t => t.fingerId == 0 && t.phase != TouchPhase.Ended && t.phase != TouchPhase.Canceled);
            Input.escapeUp = Input.escapeDown;
            Input.escapeDown = escapePending;
            escapePending = false;
        }

        /// <summary>
        /// Screen point of the object's collider centre (or position) as seen by an enabled camera
        /// whose view contains it, preferring the greatest depth; null when no camera shows it.
        /// </summary>
        public static Vector2? ScreenPointOf(GameObject go)
        {
            if (go == null || !go.activeInHierarchy) return null;
            var p = go.transform.position;
            var box = go.GetComponent<BoxCollider>();
            var sphere = go.GetComponent<SphereCollider>();
            if (box != null) p = go.transform.TransformPoint(box.center);
            else if (sphere != null) p = go.transform.TransformPoint(sphere.center);
            foreach (var cam in Cameras().OrderByDescending(c => c.depth))
            {
                var s = cam.WorldToScreenPoint(p);
                if (s.z >= cam.nearClipPlane && s.z <= cam.farClipPlane && cam.pixelRect.Contains(s)) return new Vector2(s.x, s.y);
            }
            return null;
        }

        internal static IEnumerable<Camera> Cameras()
        {
            return SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Camera>()).Where(c => c.enabled && !c.destroyed);
        }

        internal static IEnumerable<Collider> Colliders()
        {
            return SceneObjects().Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider>()).Where(c => c.enabled && !c.destroyed);
        }

        // ------------------------------------------------------------------ keyboard

        /// <summary>The open on-screen keyboard, or null.</summary>
        public static TouchScreenKeyboard Keyboard
        {
            get { var k = TouchScreenKeyboard.last; return k != null && k.active ? k : null; }
        }

        /// <summary>
        /// Types text into the open keyboard now and closes it (done) at the end of the next Step, so a
        /// game polling text then `active` once a frame sees the text first. False when none is open.
        /// </summary>
        public static bool TypeIntoKeyboard(string text)
        {
            var k = Keyboard;
            if (k == null) return false;
            k.text = text;
            k.closeAfterFrame = frame + 1;
            return true;
        }

        static void KeyboardFrame()
        {
            var k = TouchScreenKeyboard.last;
            if (k == null || !k.active || k.closeAfterFrame == 0 || frame < k.closeAfterFrame) return;
            k.active = false;
            k.done = true;
        }

        // ------------------------------------------------------------------ IMGUI

        /// <summary>What the last OnGUI pass drew, in order: "button: X", "label: X", "box: X", "field[i]: X".</summary>
        public static readonly List<string> GuiLines = new List<string>();
        static string guiPress;
        static readonly Dictionary<int, string> guiFields = new Dictionary<int, string>();
        static int guiFieldIndex;

        /// <summary>Makes the button with this label ("label#n": the n-th of that label) return true in the next OnGUI pass.</summary>
        public static void PressGuiButton(string label) { guiPress = label; }
        /// <summary>Makes the index-th text field (0-based, in drawing order) return this text in the next OnGUI pass.</summary>
        public static void SetGuiField(int index, string text) { guiFields[index] = text; }

        /// <summary>Calls OnGUI on enabled behaviours of active objects (Step does it every frame).</summary>
        public static void RunGUI()
        {
            GuiLines.Clear();
            guiFieldIndex = 0;
            GUI.color = Color.white;
            GUI.enabled = true;
            foreach (var b in behaviours.ToArray())
                if (b.live && b.started && !b.destroyed) Call(b, "OnGUI");
            guiPress = null;
            guiFields.Clear();
        }

        internal static bool GuiButton(string label)
        {
            GuiLines.Add("button: " + label);
            if (guiPress == null || (guiPress != label && guiPress != label + "#" + GuiLines.Count(l => l == "button: " + label)) || !GUI.enabled) return false;
            guiPress = null;
            return true;
        }

        internal static string GuiField(string text)
        {
            int i = guiFieldIndex++;
            string t;
            if (GUI.enabled && guiFields.TryGetValue(i, out t)) { text = t; guiFields.Remove(i); }
            GuiLines.Add("field[" + i + "]: " + text);
            return text;
        }
    }
}
