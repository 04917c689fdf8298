// Not a Unity class: the stand-in's frame loop that plays the engine's part for the host and the tests (advance frames at 1/30 s, reset the world, scene/prefab builders, input, clicks).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.EventSystems;

namespace UnityEngine
{
    public static class Frames
    {
        public const float Step = 1f / 30f;

        // every exception a message, coroutine or callback threw (also printed, as Unity's console does)
        public static readonly List<Exception> Exceptions = new List<Exception>();

        // destroys the whole world (no messages), forgets builders, timers, coroutines and input; time back to 0. PlayerPrefs stay.
        public static void Reset()
        {
            Engine.Reset();
        }

        public static void Advance(int frames = 1)
        {
            for (int i = 0; i < frames; i++) Engine.Frame();
        }

        // enough frames for that many unscaled seconds
        public static void Run(float seconds)
        {
            Advance((int)Math.Ceiling(seconds / Step - 1e-3));
        }

        public static void RegisterScene(string name, Action build)
        {
            Engine.s_Scenes[name] = build;
        }

        public static void RegisterPrefab(string name, Action<GameObject> build)
        {
            Engine.s_PrefabBuilders[name] = build;
        }

        // the Inspector values of a StateMachineBehaviour class (the animator controllers are missing), set on each instance an Animator binds
        public static void RegisterBehaviour(string name, Action<StateMachineBehaviour> values)
        {
            Animator.s_BehaviourValues[name] = values;
        }

        // loads a scene now (the first scene): roots not kept by DontDestroyOnLoad go, the builder runs, then Awake/OnEnable
        public static void LoadScene(string name)
        {
            Engine.LoadSceneNow(name);
        }

        // the builders' helper: an object with those components, blank placeholders for their null serialized fields
        public static GameObject Create(string name, Transform parent, params Type[] components)
        {
            GameObject go;
            Engine.BeginLoading();
            try
            {
                go = new GameObject(name);
                if (parent != null) go.transform.SetParent(parent, false);
                foreach (Type t in components) go.AddComponent(t);
                foreach (Component c in go.m_Components.ToArray()) Placeholders.Fill(c, 0);
            }
            finally
            {
                Engine.EndLoading();
            }
            return go;
        }

        // the builders' helper for a component added to an object already made (a prefab's class): blank placeholders for its null serialized fields
        public static Component AddComponent(GameObject go, Type type)
        {
            Component c = go.AddComponent(type);
            Placeholders.Fill(c, 0);
            return c;
        }

        // a tap on go, as the EventSystem gives it: its Button's onClick and each IPointerClickHandler
        public static void Click(GameObject go)
        {
            if (Object.IsNull(go) || !go.activeInHierarchy)
            {
                Console.WriteLine("Frames.Click: " + (Object.IsNull(go) ? "null" : go.name) + " is not active");
                return;
            }
            // Unlike the EventSystem, the tap is not passed up to a parent when go itself has no
            // handler, and a Button's onClick fires here without any check of its interactable
            // state.
            foreach (Component c in go.m_Components.ToArray())
            {
                Behaviour b = c as Behaviour;
                if (Object.IsNull(c) || (b != null && !b.enabled)) continue;
                UnityEngine.UI.Button button = c as UnityEngine.UI.Button;
                IPointerClickHandler h = c as IPointerClickHandler;
                if (button == null && h == null) continue;
                try
                {
                    if (button != null) button.onClick.Invoke();
                    if (h != null) h.OnPointerClick(new PointerEventData());
                }
                catch (Exception e)
                {
                    Engine.Report(e);
                }
            }
        }

        // down for the next frame (GetKeyDown and GetKey true then), GetKeyUp the frame after
        public static void KeyDown(KeyCode key)
        {
            Input.s_PendingDown.Add(key);
        }

        public static void SetMouse(bool held, Vector3 position)
        {
            Input.s_MouseHeldNext = held;
            Input.s_MousePosition = position;
        }

        // fingers on the screen from the next frame on (none: no argument)
        public static void SetTouches(params Vector2[] positions)
        {
            Input.s_TouchesNext = positions ?? new Vector2[0];
        }

        // the scene's root GameObjects, in creation order (DontDestroyOnLoad ones included)
        public static GameObject[] Roots()
        {
            List<GameObject> list = new List<GameObject>();
            foreach (GameObject go in Engine.SceneObjects())
                if (go.m_Transform.m_Parent == null) list.Add(go);
            return list.ToArray();
        }

        // the player leaves: OnApplicationQuit, then PlayerPrefs are written (Unity saves on quit)
        public static void Quit()
        {
            foreach (Component c in Engine.s_Components.ToArray())
                if (!Object.IsNull(c) && c.m_Awoken) Engine.Send(c, "OnApplicationQuit");
            PlayerPrefs.Save();
        }
    }

    // the engine's bookkeeping behind Frames
    internal static class Engine
    {
        static int s_NextID;
        internal static readonly List<GameObject> s_Objects = new List<GameObject>();      // scene objects, creation order
        internal static readonly List<Component> s_Components = new List<Component>();     // their components, add order
        static int s_LoadingDepth;
        static readonly List<GameObject> s_LoadingObjects = new List<GameObject>();
        internal static int s_AssetMode;                                                    // > 0: new GameObjects are assets
        static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();
        static readonly List<Object> s_PendingDestroy = new List<Object>();
        static readonly List<KeyValuePair<Object, float>> s_TimedDestroy = new List<KeyValuePair<Object, float>>();
        static readonly List<InvokeEntry> s_Invokes = new List<InvokeEntry>();
        internal static readonly Dictionary<string, Action> s_Scenes = new Dictionary<string, Action>();
        internal static readonly Dictionary<string, Action<GameObject>> s_PrefabBuilders = new Dictionary<string, Action<GameObject>>();
        static readonly List<PendingLoad> s_Loads = new List<PendingLoad>();
        static bool s_InEndOfFrame;
        static double s_Time, s_UnscaledTime;
        internal static string s_LoadedLevelName = "";

        class InvokeEntry
        {
            public MonoBehaviour owner;
            public string method;
            public double at;
            public float repeat;
        }

        class PendingLoad
        {
            public string name;
            public AsyncOperation op;
            public int frame;
        }

        // list lookups by reference (Object.Equals treats destroyed objects as null)
        internal static int IndexOfRef<T>(List<T> list, T item) where T : class
        {
            for (int i = 0; i < list.Count; i++)
                if (ReferenceEquals(list[i], item)) return i;
            return -1;
        }

        internal static void RemoveRef<T>(List<T> list, T item) where T : class
        {
            int i = IndexOfRef(list, item);
            if (i >= 0) list.RemoveAt(i);
        }

        internal static int NewID()
        {
            return ++s_NextID;
        }

        // ---------------------------------------------------------------- registration

        internal static void Register(GameObject go)
        {
            if (s_AssetMode > 0)
            {
                go.m_IsAsset = true;
                return;
            }
            s_Objects.Add(go);
            if (s_LoadingDepth > 0)
            {
                go.m_Loading = true;
                s_LoadingObjects.Add(go);
            }
        }

        internal static void Register(Component c)
        {
            if (!c.m_GameObject.m_IsAsset) s_Components.Add(c);
        }

        internal static IEnumerable<GameObject> SceneObjects()
        {
            for (int i = 0; i < s_Objects.Count; i++)
            {
                GameObject go = s_Objects[i];
                if (!go.m_Destroyed) yield return go;
            }
        }

        internal static IEnumerable<Object> FindLive(Type type)
        {
            if (type == typeof(GameObject))
            {
                foreach (GameObject go in SceneObjects())
                    if (go.activeInHierarchy) yield return go;
                yield break;
            }
            for (int i = 0; i < s_Components.Count; i++)
            {
                Component c = s_Components[i];
                if (!c.m_Destroyed && type.IsInstanceOfType(c) && c.m_GameObject.activeInHierarchy) yield return c;
            }
        }

        // ---------------------------------------------------------------- loading (builders, Instantiate)

        internal static void BeginLoading()
        {
            s_LoadingDepth++;
        }

        // the outermost end: Awake and OnEnable for every active object made meanwhile, in creation order
        internal static void EndLoading()
        {
            if (--s_LoadingDepth > 0) return;
            GameObject[] list = s_LoadingObjects.ToArray();
            s_LoadingObjects.Clear();
            foreach (GameObject go in list) go.m_Loading = false;
            foreach (GameObject go in list)
                if (go.activeInHierarchy) AwakeObject(go);
        }

        // ---------------------------------------------------------------- lifecycle

        internal static void AwakeObject(GameObject go)
        {
            foreach (Component c in go.m_Components.ToArray())
            {
                if (!go.activeInHierarchy) return;
                if (!Object.IsNull(c)) AwakeComponent(c);
            }
        }

        internal static void AwakeComponent(Component c)
        {
            if (!c.m_Awoken)
            {
                c.m_Awoken = true;
                Send(c, "Awake");
            }
            if (!Object.IsNull(c) && c.EnabledFlag && !c.m_EnableCalled && c.m_GameObject.activeInHierarchy) CallEnable(c);
        }

        internal static void CallEnable(Component c)
        {
            c.m_EnableCalled = true;
            Animator animator = c as Animator;
            if (animator != null) animator.Restart();
            Send(c, "OnEnable");
        }

        internal static void CallDisable(Component c)
        {
            c.m_EnableCalled = false;
            Send(c, "OnDisable");
        }

        // go has become active in the hierarchy: its subtree wakes up (inactive branches stay asleep)
        internal static void Activate(GameObject go)
        {
            if (!go.activeInHierarchy) return;
            if (!go.m_Loading) AwakeObject(go);
            foreach (Transform ch in go.m_Transform.m_Children.ToArray())
                if (!Object.IsNull(ch)) Activate(ch.m_GameObject);
        }

        // the objects of go's subtree that are active in the hierarchy, parents first
        internal static List<GameObject> ActiveSubtree(GameObject go)
        {
            List<GameObject> list = new List<GameObject>();
            CollectActive(go, list);
            return list;
        }

        static void CollectActive(GameObject go, List<GameObject> list)
        {
            if (!go.activeInHierarchy) return;
            list.Add(go);
            foreach (Transform ch in go.m_Transform.m_Children)
                if (!Object.IsNull(ch)) CollectActive(ch.m_GameObject, list);
        }

        // these objects have left the active hierarchy: OnDisable, and their coroutines stop
        internal static void Deactivate(List<GameObject> wereActive)
        {
            foreach (GameObject go in wereActive)
            {
                if (go.m_Destroyed || go.activeInHierarchy) continue;
                foreach (Component c in go.m_Components.ToArray())
                {
                    if (Object.IsNull(c)) continue;
                    MonoBehaviour mb = c as MonoBehaviour;
                    if (mb != null) StopCoroutines(mb, null);
                    if (c.m_EnableCalled) CallDisable(c);
                }
            }
        }

        // ---------------------------------------------------------------- messages

        static readonly Dictionary<Type, Dictionary<string, MethodInfo>> s_Methods = new Dictionary<Type, Dictionary<string, MethodInfo>>();

        // the message method of a MonoBehaviour type, any access level, inherited included (the most derived wins);
        // with an argument (OnTriggerEnter(Collider) ...) one parameter is preferred and none accepted, else none
        internal static MethodInfo FindMessage(Type type, string name, bool withArg)
        {
            Dictionary<string, MethodInfo> byName;
            if (!s_Methods.TryGetValue(type, out byName))
            {
                byName = new Dictionary<string, MethodInfo>();
                s_Methods[type] = byName;
            }
            string key = withArg ? name + "/1" : name;
            MethodInfo m;
            if (byName.TryGetValue(key, out m)) return m;
            m = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
            {
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (mi.Name != name || mi.IsGenericMethodDefinition) continue;
                    int n = mi.GetParameters().Length;
                    if (n > (withArg ? 1 : 0)) continue;
                    if (m == null || n > m.GetParameters().Length) m = mi;
                }
            }
            byName[key] = m;
            return m;
        }

        // sends a message to a MonoBehaviour; an exception is printed and kept, and the loop goes on
        internal static object Send(Component c, string name, object arg = null)
        {
            if (!(c is MonoBehaviour)) return null;
            MethodInfo m = FindMessage(c.GetType(), name, arg != null);
            if (m == null) return null;
            ParameterInfo[] ps = m.GetParameters();
            object[] args = null;
            if (ps.Length == 1)
            {
                if (arg != null && !ps[0].ParameterType.IsInstanceOfType(arg)) return null;
                args = new object[] { arg };
            }
            return Call(m, c, args);
        }

        internal static object Call(MethodInfo m, object target, object[] args)
        {
            try
            {
                return m.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Report(e.InnerException ?? e);
            }
            catch (Exception e)
            {
                Report(e);
            }
            return null;
        }

        internal static void Report(Exception e)
        {
            Frames.Exceptions.Add(e);
            // Unity's console style: "Type: message" and the game's frames (the reflection call frames left out)
            System.Text.StringBuilder sb = new System.Text.StringBuilder(e.GetType().Name + ": " + e.Message);
            foreach (string line in (e.StackTrace ?? "").Split('\n'))
            {
                string l = line.TrimEnd('\r');
                if (l.Length == 0 || l.Contains(" System.Reflection.") || l.Contains(" InvokeStub_")) continue;
                sb.Append(Environment.NewLine).Append(l);
            }
            Console.WriteLine(sb.ToString());
        }

        // ---------------------------------------------------------------- destroy

        internal static void ScheduleDestroy(Object obj, float t)
        {
            if (t > 0f)
            {
                s_TimedDestroy.Add(new KeyValuePair<Object, float>(obj, (float)(s_Time + t)));
                return;
            }
            if (obj.m_PendingDestroy) return;
            obj.m_PendingDestroy = true;
            s_PendingDestroy.Add(obj);
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_Destroyed) return;
            GameObject go = obj as GameObject;
            if (go != null)
            {
                List<GameObject> all = new List<GameObject>();
                CollectAll(go, all);
                foreach (GameObject g in all)
                    foreach (Component c in g.m_Components.ToArray())
                        LeaveLive(c);
                foreach (GameObject g in all)
                    foreach (Component c in g.m_Components.ToArray())
                        if (!c.m_Destroyed && c.m_Awoken) Send(c, "OnDestroy");
                if (go.m_Transform.m_Parent != null) RemoveRef(go.m_Transform.m_Parent.m_Children, go.m_Transform);
                go.m_Transform.m_Parent = null;
                foreach (GameObject g in all)
                {
                    g.m_Destroyed = true;
                    foreach (Component c in g.m_Components) c.m_Destroyed = true;
                }
                return;
            }
            Component comp = obj as Component;
            if (comp != null)
            {
                if (comp is Transform) return; // Unity refuses
                LeaveLive(comp);
                if (comp.m_Awoken) Send(comp, "OnDestroy");
                comp.m_Destroyed = true;
                RemoveRef(comp.m_GameObject.m_Components, comp);
                return;
            }
            obj.m_Destroyed = true;
        }

        static void LeaveLive(Component c)
        {
            if (c.m_Destroyed) return;
            MonoBehaviour mb = c as MonoBehaviour;
            if (mb != null)
            {
                StopCoroutines(mb, null);
                CancelInvoke(mb, null);
            }
            if (c.m_EnableCalled) CallDisable(c);
        }

        static void CollectAll(GameObject go, List<GameObject> list)
        {
            list.Add(go);
            foreach (Transform ch in go.m_Transform.m_Children.ToArray())
                if (!ch.m_Destroyed) CollectAll(ch.m_GameObject, list);
        }

        static void ProcessDestroys()
        {
            for (int i = s_TimedDestroy.Count - 1; i >= 0; i--)
            {
                if (s_TimedDestroy[i].Value > s_Time + 1e-6) continue;
                Object o = s_TimedDestroy[i].Key;
                s_TimedDestroy.RemoveAt(i);
                if (!Object.IsNull(o)) ScheduleDestroy(o, 0f);
            }
            Object[] list = s_PendingDestroy.ToArray();
            s_PendingDestroy.Clear();
            foreach (Object o in list)
            {
                o.m_PendingDestroy = false;
                GameObject go = o as GameObject;
                if (go != null && go.m_IsAsset) continue; // assets are not destroyed by the game
                DestroyNow(o);
            }
        }

        // ---------------------------------------------------------------- coroutines and Invoke

        internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
        {
            Coroutine co = new Coroutine(owner, routine);
            s_Coroutines.Add(co);
            co.Step(s_InEndOfFrame);
            return co;
        }

        internal static void StopCoroutines(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (Coroutine co in s_Coroutines)
                if (!co.m_Done && (object)co.m_Owner == owner && (routine == null || co.m_Routine == routine)) co.Stop();
        }

        static void RunCoroutines(bool endOfFrame)
        {
            s_InEndOfFrame = endOfFrame;
            Coroutine[] list = s_Coroutines.ToArray();
            foreach (Coroutine co in list)
            {
                if (co.m_Done) continue;
                if (Object.IsNull(co.m_Owner) || !co.m_Owner.m_GameObject.activeInHierarchy)
                {
                    co.Stop();
                    continue;
                }
                if (endOfFrame ? co.ReadyAtEndOfFrame() : co.ReadyAfterUpdate()) co.Step(endOfFrame);
            }
            s_InEndOfFrame = false;
        }

        internal static void AddInvoke(MonoBehaviour owner, string method, float time, float repeat)
        {
            s_Invokes.Add(new InvokeEntry { owner = owner, method = method, at = s_Time + time, repeat = repeat });
        }

        internal static void CancelInvoke(MonoBehaviour owner, string method)
        {
            s_Invokes.RemoveAll(e => (object)e.owner == owner && (method == null || e.method == method));
        }

        static void RunInvokes()
        {
            foreach (InvokeEntry e in s_Invokes.ToArray())
            {
                if (e.at > s_Time + 1e-6 || !s_Invokes.Contains(e)) continue;
                if (Object.IsNull(e.owner))
                {
                    s_Invokes.Remove(e);
                    continue;
                }
                if (e.repeat > 0f) e.at += e.repeat;
                else s_Invokes.Remove(e);
                if (!e.owner.m_GameObject.activeInHierarchy) continue;
                MethodInfo m = null;
                for (Type t = e.owner.GetType(); t != null && m == null; t = t.BaseType)
                    m = t.GetMethod(e.method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
                if (m == null)
                {
                    Console.WriteLine("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
                    continue;
                }
                object r = Call(m, e.owner, null);
                IEnumerator it = r as IEnumerator;
                if (it != null && e.owner.m_GameObject.activeInHierarchy) StartCoroutine(e.owner, it);
            }
        }

        // ---------------------------------------------------------------- scenes

        internal static AsyncOperation LoadSceneLater(string name)
        {
            AsyncOperation op = new AsyncOperation();
            s_Loads.Add(new PendingLoad { name = name, op = op, frame = Time.frameCount + 1 });
            return op;
        }

        static void ProcessLoads()
        {
            foreach (PendingLoad l in s_Loads.ToArray())
            {
                if (l.frame > Time.frameCount) continue;
                s_Loads.Remove(l);
                LoadSceneNow(l.name);
                l.op.m_IsDone = true;
            }
        }

        internal static void LoadSceneNow(string name)
        {
            foreach (GameObject go in new List<GameObject>(SceneObjects()))
                if (go.m_Transform.m_Parent == null && !go.m_DontDestroy && !go.m_Destroyed) DestroyNow(go);
            s_LoadedLevelName = name;
            Action build;
            // Unity reports a scene name it does not know and keeps the current scene. Here the
            // roots are already destroyed and the loaded level name is already set to the unknown
            // name before the lookup fails, so nothing is built and the world is left empty.
            if (!s_Scenes.TryGetValue(name, out build)) return;
            BeginLoading();
            try
            {
                build();
            }
            catch (Exception e)
            {
                Report(e);
            }
            finally
            {
                EndLoading();
            }
        }

        // ---------------------------------------------------------------- types by simple name

        static readonly HashSet<Assembly> s_Indexed = new HashSet<Assembly>();
        static readonly Dictionary<string, List<Type>> s_TypesByName = new Dictionary<string, List<Type>>();

        // a concrete class with that simple name deriving from baseType, from any loaded assembly (global namespace first)
        internal static Type FindType(string name, Type baseType)
        {
            IndexTypes();
            List<Type> found;
            if (!s_TypesByName.TryGetValue(name, out found)) return null;
            Type best = null;
            foreach (Type t in found)
                if (baseType.IsAssignableFrom(t) && (best == null || (best.Namespace != null && t.Namespace == null))) best = t;
            return best;
        }

        // every concrete class deriving from baseType, from any loaded assembly (in load order, same names together)
        internal static List<Type> FindTypes(Type baseType)
        {
            IndexTypes();
            List<Type> list = new List<Type>();
            foreach (List<Type> named in s_TypesByName.Values)
                foreach (Type t in named)
                    if (baseType.IsAssignableFrom(t)) list.Add(t);
            return list;
        }

        // the Object classes of the assemblies loaded since the last call, by simple name
        static void IndexTypes()
        {
            foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                if (a.IsDynamic || !s_Indexed.Add(a)) continue;
                Type[] types;
                try
                {
                    types = a.GetTypes();
                }
                catch (ReflectionTypeLoadException e)
                {
                    types = e.Types;
                }
                foreach (Type t in types)
                {
                    if (t == null || t.IsAbstract || t.IsGenericTypeDefinition || !typeof(Object).IsAssignableFrom(t)) continue;
                    List<Type> list;
                    if (!s_TypesByName.TryGetValue(t.Name, out list)) s_TypesByName[t.Name] = list = new List<Type>();
                    list.Add(t);
                }
            }
        }

        // ---------------------------------------------------------------- the frame

        static void RunStarts()
        {
            foreach (Component c in s_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || mb.m_Started || !mb.m_EnableCalled || mb.m_Destroyed) continue;
                mb.m_Started = true;
                object r = Send(mb, "Start");
                IEnumerator it = r as IEnumerator;
                if (it != null && !mb.m_Destroyed && mb.m_GameObject.activeInHierarchy) StartCoroutine(mb, it);
            }
        }

        static void SendAll(string message)
        {
            foreach (Component c in s_Components.ToArray())
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb == null || !mb.m_Started || !mb.m_EnableCalled || mb.m_Destroyed) continue;
                Send(mb, message);
            }
        }

        internal static void Frame()
        {
            // time
            Time.frameCount++;
            // Unlike Unity, where deltaTime follows the wall-clock length of each frame, it is
            // always the fixed 1/30 s step times timeScale here, so a timeScale of 0 gives 0 and
            // 0.5 gives 1/60.
            float dt = Frames.Step * Time.timeScale;
            Time.unscaledDeltaTime = Frames.Step;
            Time.deltaTime = dt;
            // In Unity, fixedDeltaTime is its own setting and FixedUpdate may run zero or several
            // times in one frame. Here FixedUpdate and the physics step run exactly once per
            // frame, and fixedDeltaTime is the scaled frame step, so a timeScale of 0.5 gives
            // 1/60.
            Time.fixedDeltaTime = dt;
            s_Time += dt;
            s_UnscaledTime += Frames.Step;
            Time.time = (float)s_Time;
            Time.unscaledTime = (float)s_UnscaledTime;
            // Unlike Unity's wall-clock value, realtimeSinceStartup is simulated here and equals
            // the unscaled frame time, so after 30 frames it reads 1 however much real time has
            // passed.
            Time.realtimeSinceStartup = (float)s_UnscaledTime;
            Input.BeginFrame();

            ProcessLoads();
            RunStarts();
            SendAll("FixedUpdate");
            Physics.Step(dt);
            RunStarts();
            SendAll("Update");
            RunInvokes();
            RunCoroutines(false);
            Animator.TickAll(dt);
            RunStarts();
            SendAll("LateUpdate");
            RunCoroutines(true);
            ProcessDestroys();
            Input.EndFrame();

            s_Objects.RemoveAll(go => go.m_Destroyed);
            s_Components.RemoveAll(c => c.m_Destroyed);
            s_Coroutines.RemoveAll(co => co.m_Done);
        }

        internal static void Reset()
        {
            foreach (GameObject go in s_Objects)
            {
                go.m_Destroyed = true;
                foreach (Component c in go.m_Components) c.m_Destroyed = true;
            }
            s_Objects.Clear();
            s_Components.Clear();
            s_LoadingDepth = 0;
            s_LoadingObjects.Clear();
            s_AssetMode = 0;
            foreach (Coroutine co in s_Coroutines) co.Stop();
            s_Coroutines.Clear();
            s_PendingDestroy.Clear();
            s_TimedDestroy.Clear();
            s_Invokes.Clear();
            s_Scenes.Clear();
            s_PrefabBuilders.Clear();
            Animator.s_BehaviourValues.Clear();
            s_Loads.Clear();
            s_InEndOfFrame = false;
            s_Time = 0;
            s_UnscaledTime = 0;
            s_LoadedLevelName = "";
            Time.Reset();
            Input.Reset();
            Physics.Reset();
            Resources.Reset();
            Frames.Exceptions.Clear();
        }
    }
}
