// Stand-in for the Unity engine's player loop: scene loading through the host's builders, lifecycle calls
// (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy), Invoke, coroutines, Instantiate and Destroy.
// Not part of Unity's API: the host and tests drive it (Engine.Frame, Engine.LoadScene, Engine.Prefab).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        private static readonly List<GameObject> _all = new List<GameObject>();
        private static readonly List<GameObject> _building = new List<GameObject>();
        private static int _buildDepth;
        private static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
        private static string _pendingScene;
        private static readonly List<(Object obj, float time)> _toDestroy = new List<(Object, float)>();
        private class Invocation { public MonoBehaviour owner; public string method; public float time; }
        private static readonly List<Invocation> _invokes = new List<Invocation>();
        private static readonly List<Coroutine> _coroutines = new List<Coroutine>();
        private static readonly Dictionary<(Type, string), MethodInfo> _methods = new Dictionary<(Type, string), MethodInfo>();

        public static string SceneName { get; private set; }
        public static event Action<string> SceneLoaded;
        /* exceptions thrown by the game's scripts: Unity logs them and plays on */
        public static readonly List<Exception> Errors = new List<Exception>();

        public static void RegisterScene(string name, Action builder) { _scenes[name] = builder; }

        /* builds objects without lifecycle calls, then wakes those that are still in the scene */
        public static void Build(Action build)
        {
            _buildDepth++;
            try { build(); }
            finally { _buildDepth--; }
            // Objects made inside a build wait for the outermost build to end. An Instantiate run
            // while a scene builds gets Awake and OnEnable only then, unlike Unity, which calls
            // them before Instantiate returns.
            if (_buildDepth == 0)
            {
                List<GameObject> built = _building.ToList();
                _building.Clear();
                foreach (GameObject go in built) go._live = true;
                foreach (GameObject go in built) if (go.transform.parent == null && go.activeInHierarchy) WakeTree(go);
            }
        }

        /* takes a built object out of the scene: a prefab that Instantiate copies and Resources.Load may return */
        public static GameObject Prefab(GameObject go, string resourcePath = null)
        {
            foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
            {
                _building.Remove(t.gameObject);
                _all.Remove(t.gameObject);
                t.gameObject._live = false;
            }
            if (resourcePath != null) Resources.Register(resourcePath, go);
            return go;
        }

        internal static void Register(GameObject go)
        {
            _all.Add(go);
            if (_buildDepth > 0) _building.Add(go); else go._live = true;
        }

        public static void LoadScene(string name)
        {
            Quit();
            SceneName = name;
            Action builder;
            // An unknown name still clears the scene, sets SceneName and raises SceneLoaded,
            // unlike Unity, which logs an error and loads nothing.
            if (_scenes.TryGetValue(name, out builder)) Build(builder);
            else Debug.Log("The scene " + name + " has no builder: it is empty.");
            if (SceneLoaded != null) SceneLoaded(name);
        }

        /* what the player does at quit, and a scene load first: every object of the scene is destroyed (OnDisable, then OnDestroy) */
        public static void Quit()
        {
            _pendingScene = null;
            // Every root object is destroyed, unlike Unity, which keeps objects marked
            // DontDestroyOnLoad across a scene load.
            foreach (GameObject go in _all.ToList())
                if (go.transform.parent == null) DestroyNow(go);
            _invokes.RemoveAll(i => i.owner._destroyed);
            _coroutines.RemoveAll(c => c._owner._destroyed);
        }

        internal static void RequestScene(string name) { _pendingScene = name; }

        /* one frame of the player loop */
        public static void Frame()
        {
            // Each frame lasts exactly 1/targetFrameRate seconds, or 1/30 when no rate is set,
            // unlike Unity, which measures real time. Example: 60 frames at 30 fps advance
            // Time.time by 2.
            Time.deltaTime = 1f / (Application.targetFrameRate > 0 ? Application.targetFrameRate : 30);
            Time.time += Time.deltaTime;
            RunStarts();
            Physics.Simulate();
            foreach (Behaviour b in Running()) if (b.isActiveAndEnabled && b._started) Call(b, "Update", null);
            RunInvokes();
            RunCoroutines();
            foreach (Behaviour b in Running()) if (b.isActiveAndEnabled && b._started) Call(b, "LateUpdate", null);
            Input.EndFrame();
            foreach (var d in _toDestroy.ToList())
                if (d.time <= Time.time) { _toDestroy.Remove(d); DestroyNow(d.obj); }
            if (_pendingScene != null)
            {
                string name = _pendingScene;
                _pendingScene = null;
                LoadScene(name);
            }
        }

        public static void Run(float seconds)
        {
            float end = Time.time + seconds - 1e-4f;
            while (Time.time < end) Frame();
        }

        private static List<Behaviour> Running()
        {
            List<Behaviour> list = new List<Behaviour>();
            foreach (GameObject go in _all.ToList())
                if (go._live && !go._destroyed && go.activeInHierarchy)
                    foreach (Component c in go._components.ToList()) if (c is MonoBehaviour && !c._destroyed) list.Add((Behaviour)c);
            return list;
        }

        private static void RunStarts()
        {
            for (bool any = true; any;)
            {
                any = false;
                foreach (Behaviour b in Running())
                {
                    if (b._started || !b._enabled || !b._awoken || b._destroyed || !b.gameObject.activeInHierarchy) continue;
                    b._started = true;
                    any = true;
                    Call(b, "Start", null);
                }
            }
        }

        internal static void ActiveChanged(GameObject go, bool nowActive)
        {
            if (!go._live) return;
            if (nowActive) WakeTree(go);
            else foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
                    foreach (Component c in t.gameObject._components.ToList())
                        if (c is Behaviour && ((Behaviour)c)._enableCalled) Disable((Behaviour)c);
        }

        private static void WakeTree(GameObject go)
        {
            if (!go.activeInHierarchy || go._destroyed) return;
            foreach (Component c in go._components.ToList()) Wake(c);
            foreach (Transform child in go.transform._children.ToList()) WakeTree(child.gameObject);
        }

        internal static void Wake(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b == null || b._destroyed || !b.gameObject.activeInHierarchy) return;
            if (!b._awoken)
            {
                b._awoken = true;
                Call(b, "Awake", null);
            }
            if (b._enabled && !b._enableCalled && b.gameObject.activeInHierarchy) Enable(b);
        }

        internal static void Enable(Behaviour b)
        {
            b._enableCalled = true;
            Call(b, "OnEnable", null);
        }

        internal static void Disable(Behaviour b)
        {
            b._enableCalled = false;
            Call(b, "OnDisable", null);
            if (b.gameObject != null && !b.gameObject.activeInHierarchy) _coroutines.RemoveAll(co => co._owner == b);
        }

        private static MethodInfo FindMethod(Type type, string name)
        {
            MethodInfo m;
            if (_methods.TryGetValue((type, name), out m)) return m;
            for (Type t = type; t != null && m == null; t = t.BaseType)
                m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
                     .FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
            _methods[(type, name)] = m;
            return m;
        }

        /* calls a script's method by name, as Unity's messages do; false when it has none */
        internal static bool Call(object target, string name, object arg)
        {
            MethodInfo m = FindMethod(target.GetType(), name);
            if (m == null) return false;
            try
            {
                object result = m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg });
                // Any script message whose method returns an IEnumerator runs as a coroutine here,
                // Awake and Update included; in Unity only some messages, such as Start, may be
                // coroutines.
                if (result is IEnumerator && target is MonoBehaviour) StartCoroutine((MonoBehaviour)target, (IEnumerator)result);
            }
            catch (TargetInvocationException e)
            {
                Errors.Add(e.InnerException);
                Debug.LogError(e.InnerException.ToString());
            }
            return true;
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time)
        {
            _invokes.Add(new Invocation { owner = owner, method = method, time = Time.time + time });
        }
        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            _invokes.RemoveAll(i => i.owner == (Object)owner && (method == null || i.method == method));
        }
        private static void RunInvokes()
        {
            foreach (Invocation i in _invokes.OrderBy(x => x.time).ToList())
            {
                if (i.time > Time.time || !_invokes.Contains(i)) continue;
                _invokes.Remove(i);
                if (!i.owner._destroyed) Call(i.owner, i.method, null);
            }
            _invokes.RemoveAll(i => i.owner._destroyed);
        }

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine { _owner = owner };
            co._stack.Push(routine);
            _coroutines.Add(co);
            Step(co);
            return co;
        }

        private static bool Ready(object wait)
        {
            if (wait is WaitForSeconds) return Time.time >= ((WaitForSeconds)wait)._until;
            if (wait is WWW) return ((WWW)wait).isDone;
            if (wait is Coroutine) return ((Coroutine)wait)._done;
            return true;
        }

        private static void Step(Coroutine co)
        {
            while (!co._done && co._stack.Count > 0)
            {
                if (co._wait != null && !Ready(co._wait)) return;
                co._wait = null;
                IEnumerator top = co._stack.Peek();
                bool moved;
                try { moved = top.MoveNext(); }
                catch (Exception e) { Errors.Add(e); Debug.LogError(e.ToString()); co._done = true; return; }
                if (!moved) { co._stack.Pop(); continue; }
                object y = top.Current;
                if (y is IEnumerator) { co._stack.Push((IEnumerator)y); continue; }
                if (y is WaitForSeconds) ((WaitForSeconds)y)._until = Time.time + ((WaitForSeconds)y)._seconds;
                co._wait = y ?? co;
                return;
            }
            co._done = true;
        }

        private static void RunCoroutines()
        {
            foreach (Coroutine co in _coroutines.ToList())
            {
                if (co._owner._destroyed) co._done = true;
                if (co._wait == co) co._wait = null;
                if (!co._done) Step(co);
            }
            _coroutines.RemoveAll(c => c._done);
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj != null) _toDestroy.Add((obj, Time.time + t));
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj == null) return;
            GameObject go = obj as GameObject;
            if (go == null)
            {
                Component c = (Component)obj;
                if (c is Behaviour && ((Behaviour)c)._enableCalled) Disable((Behaviour)c);
                if (c is Behaviour && ((Behaviour)c)._awoken) Call(c, "OnDestroy", null);
                c._destroyed = true;
                c.gameObject._components.Remove(c);
                return;
            }
            if (go._live && go.activeInHierarchy) ActiveChanged(go, false);
            foreach (Transform t in go.GetComponentsInChildren<Transform>(true))
            {
                foreach (Component c in t.gameObject._components.ToList())
                {
                    if (c is Behaviour && ((Behaviour)c)._awoken) Call(c, "OnDestroy", null);
                    c._destroyed = true;
                }
                t.gameObject._destroyed = true;
                _all.Remove(t.gameObject);
            }
            if (go.transform._parent != null) go.transform._parent._children.Remove(go.transform);
        }

        internal static IEnumerable<GameObject> ActiveObjects()
        {
            return _all.Where(g => g._live && !g._destroyed && g.activeInHierarchy).ToList();
        }

        internal static IEnumerable<Component> FindObjectsOfType(Type type)
        {
            return ActiveObjects().SelectMany(g => g._components).Where(c => !c._destroyed && type.IsInstanceOfType(c)).ToList();
        }

        internal static GameObject Find(string path)
        {
            string[] parts = path.Trim('/').Split('/');
            foreach (GameObject go in ActiveObjects())
            {
                if (go.name != parts[parts.Length - 1]) continue;
                Transform t = go.transform;
                bool match = true;
                for (int i = parts.Length - 2; i >= 0 && match; i--)
                {
                    t = t.parent;
                    match = t != null && t.name == parts[i];
                }
                if (match && (!path.StartsWith("/") || t.parent == null)) return go;
            }
            return null;
        }

        /* Instantiate: copies the hierarchy and its serialized fields; references inside point at the copies */
        internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
        {
            GameObject source = original as GameObject ?? ((Component)original).gameObject;
            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            GameObject copy = null;
            Build(() =>
            {
                copy = CopyTree(source, map);
                foreach (KeyValuePair<Object, Object> pair in map.ToList())
                    if (pair.Key is Component && !(pair.Key is Transform)) CopyFields(pair.Key, pair.Value, map);
                copy.name = source.name + "(Clone)";
                copy.transform.localPosition = position ?? source.transform.position;
                copy.transform.localRotation = rotation ?? source.transform.rotation;
                copy.transform.localScale = source.transform.localScale;
            });
            return original is GameObject ? copy : map[original];
        }

        private static GameObject CopyTree(GameObject source, Dictionary<Object, Object> map)
        {
            GameObject copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            copy._activeSelf = source._activeSelf;
            map[source] = copy;
            map[source.transform] = copy.transform;
            foreach (Component c in source._components)
            {
                if (c is Transform || c._destroyed) continue;
                Component n = (Component)Activator.CreateInstance(c.GetType(), true);
                n.gameObject = copy;
                if (c is Behaviour) ((Behaviour)n)._enabled = ((Behaviour)c)._enabled;
                copy._components.Add(n);
                map[c] = n;
            }
            foreach (Transform child in source.transform._children)
            {
                GameObject cc = CopyTree(child.gameObject, map);
                cc.transform._parent = copy.transform;
                copy.transform._children.Add(cc.transform);
                cc.transform.localPosition = child.localPosition;
                cc.transform.localRotation = child.localRotation;
                cc.transform.localScale = child.localScale;
            }
            return copy;
        }

        private static bool IsStub(Type t) { return t.Assembly == typeof(Engine).Assembly; }

        private static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsNotSerialized) continue;
                    if (IsStub(t) || ((f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType))) yield return f;
                }
        }

        private static bool Serializable(Type t)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
            if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            if (t.IsValueType) return IsStub(t) || t.IsSerializable;
            return t.IsSerializable && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t) && !t.IsGenericType;
        }

        private static void CopyFields(object from, object to, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(from.GetType())) f.SetValue(to, CopyValue(f.GetValue(from), f.FieldType, map));
        }

        private static object CopyValue(object v, Type type, Dictionary<Object, Object> map)
        {
            if (v == null) return null;
            Object uo = v as Object;
            if (!ReferenceEquals(uo, null)) { Object m; return map.TryGetValue(uo, out m) ? m : v; }
            if (v is Array)
            {
                Array a = (Array)v;
                Array n = Array.CreateInstance(v.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), null, map), i);
                return n;
            }
            if (v is IList && v.GetType().IsGenericType)
            {
                IList n = (IList)Activator.CreateInstance(v.GetType());
                foreach (object e in (IList)v) n.Add(CopyValue(e, null, map));
                return n;
            }
            if (v is string || v.GetType().IsValueType && !IsStub(v.GetType())) return v;
            if (!Serializable(v.GetType())) return v;
            object copy = Activator.CreateInstance(v.GetType(), true);
            CopyFields(v, copy, map);
            return copy;
        }

        /* AddComponent: Unity's serializer leaves no serialized class, array or string field null */
        internal static void FillSerializedNulls(Component c)
        {
            if (IsStub(c.GetType())) return;
            foreach (FieldInfo f in SerializedFields(c.GetType()))
            {
                if (f.GetValue(c) != null || typeof(Object).IsAssignableFrom(f.FieldType)) continue;
                Type t = f.FieldType;
                if (t == typeof(string)) f.SetValue(c, "");
                else if (t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
                else if (!t.IsValueType) f.SetValue(c, Activator.CreateInstance(t, true));
            }
        }
    }

    public static class Time
    {
        public static float deltaTime = 1f / 30;
        public static float fixedDeltaTime = 0.02f;
        /// <summary>
        /// A plain field that starts at 0 and only Frame advances, unlike Unity's read-only
        /// Time.time, which follows real time.
        /// </summary>
        public static float time;
    }

    public sealed class WaitForSeconds
    {
        internal float _seconds, _until;
        public WaitForSeconds(float seconds) { _seconds = seconds; }
    }
}
