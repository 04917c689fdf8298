// Stand-in for Unity's UnityEngine.GameObject (the engine is not rebuilt): name, active state, layer, tag, the component list and lookups, GameObject.Find.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal bool m_ActiveSelf = true;
        internal int m_Layer;
        internal string m_Tag = "Untagged";
        internal bool m_IsAsset;          // a prefab asset: not in the scene, gets no messages, not found by Find
        internal bool m_DontDestroy;      // belongs to the DontDestroyOnLoad scene
        internal bool m_Loading;          // made while a builder or Instantiate runs: Awake waits until it ends
        internal Transform m_Transform;
        internal readonly List<Component> m_Components = new List<Component>();

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name)
        {
            m_Name = name ?? "";
            m_Transform = new Transform();
            m_Transform.m_GameObject = this;
            m_Components.Add(m_Transform);
            Engine.Register(this);
        }

        public GameObject(string name, params Type[] components) : this(name)
        {
            foreach (Type t in components) AddComponent(t);
        }

        public Transform transform
        {
            get { return m_Transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public int layer
        {
            get { return m_Layer; }
            set { m_Layer = value; }
        }

        public string tag
        {
            get { return m_Tag; }
            // Any string is accepted here, while Unity throws for a tag that is not defined in the
            // project's tag list.
            set { m_Tag = value; }
        }

        public bool CompareTag(string tag)
        {
            // This is a plain string comparison, so an undefined tag just gives false; Unity
            // reports an error for a tag it does not know.
            return m_Tag == tag;
        }

        public bool activeSelf
        {
            get { return m_ActiveSelf; }
        }

        // active in the tree, asset or not
        internal bool ActiveInTree
        {
            get
            {
                for (Transform t = m_Transform; t != null; t = t.m_Parent)
                    if (!t.m_GameObject.m_ActiveSelf) return false;
                return true;
            }
        }

        public bool activeInHierarchy
        {
            get { return !m_IsAsset && !m_Destroyed && ActiveInTree; }
        }

        public void SetActive(bool value)
        {
            if (m_Destroyed || value == m_ActiveSelf) return;
            if (value)
            {
                m_ActiveSelf = true;
                if (activeInHierarchy) Engine.Activate(this);
            }
            else
            {
                bool was = activeInHierarchy;
                List<GameObject> live = was ? Engine.ActiveSubtree(this) : null;
                m_ActiveSelf = false;
                if (was) Engine.Deactivate(live);
            }
        }

        // moves this object and its children to the DontDestroyOnLoad scene (true) or the loaded scene (false)
        internal void SetSceneFlag(bool dontDestroy)
        {
            m_DontDestroy = dontDestroy;
            foreach (Transform c in m_Transform.m_Children) c.m_GameObject.SetSceneFlag(dontDestroy);
        }

        // ---------------------------------------------------------------- components

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            if (m_Destroyed) return null;
            if (componentType == typeof(RectTransform))
            {
                MakeRectTransform();
                return m_Transform;
            }
            if (componentType == typeof(Transform)) return m_Transform;
            AddRequired(componentType);
            // [DisallowMultipleComponent] is not checked, so a second instance of such a class is
            // added here, where Unity refuses it.
            Component c = AddComponentRaw(componentType);
            if (!m_Loading && activeInHierarchy) Engine.AwakeComponent(c);
            return c;
        }

        // [RequireComponent(...)]: adds what the type needs; a RectTransform replaces the Transform
        void AddRequired(Type componentType)
        {
            foreach (RequireComponent a in Attribute.GetCustomAttributes(componentType, typeof(RequireComponent), true))
            {
                Type req = a.m_Type0;
                if (req == typeof(RectTransform)) MakeRectTransform();
                else if (!req.IsAbstract && GetComponent(req) == null) AddComponent(req);
            }
        }

        // a new component instance on this object, without messages
        internal Component AddComponentRaw(Type componentType)
        {
            Component c = (Component)Activator.CreateInstance(componentType, true);
            c.m_GameObject = this;
            m_Components.Add(c);
            Engine.Register(c);
            return c;
        }

        // Unity turns the Transform into a RectTransform, keeping parent, children and local values
        internal void MakeRectTransform()
        {
            Transform old = m_Transform;
            if (old is RectTransform) return;
            RectTransform rt = new RectTransform();
            rt.m_GameObject = this;
            rt.m_LocalPosition = old.m_LocalPosition;
            rt.m_LocalRotation = old.m_LocalRotation;
            rt.m_LocalScale = old.m_LocalScale;
            rt.m_Parent = old.m_Parent;
            if (old.m_Parent != null)
            {
                List<Transform> siblings = old.m_Parent.m_Children;
                siblings[Engine.IndexOfRef(siblings, old)] = rt;
            }
            rt.m_Children.AddRange(old.m_Children);
            foreach (Transform c in rt.m_Children) c.m_Parent = rt;
            old.m_Children.Clear();
            old.m_Parent = null;
            m_Components[Engine.IndexOfRef(m_Components, old)] = rt;
            old.m_Destroyed = true;
            m_Transform = rt;
        }

        public T GetComponent<T>()
        {
            return (T)(object)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component c in m_Components)
                if (!IsNull(c) && type.IsInstanceOfType(c)) return c;
            return null;
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> list = new List<T>();
            if (includeInactive || ActiveInTree) CollectInChildren(this, includeInactive, list);
            return list.ToArray();
        }

        static void CollectInChildren<T>(GameObject go, bool includeInactive, List<T> list)
        {
            if (!includeInactive && !go.m_ActiveSelf) return;
            foreach (Component c in go.m_Components)
                if (!IsNull(c) && c is T) list.Add((T)(object)c);
            foreach (Transform ch in go.m_Transform.m_Children.ToArray())
                if (!IsNull(ch)) CollectInChildren(ch.m_GameObject, includeInactive, list);
        }

        public T GetComponentInParent<T>()
        {
            for (Transform t = m_Transform; t != null; t = t.m_Parent)
            {
                GameObject go = t.m_GameObject;
                if (!go.ActiveInTree) continue;
                foreach (Component c in go.m_Components)
                    if (!IsNull(c) && c is T) return (T)(object)c;
            }
            return default(T);
        }

        // ---------------------------------------------------------------- Find

        // an active GameObject by name, or by path "a/b/c" from a root ("/a/b" too)
        public static GameObject Find(string name)
        {
            if (name == null) return null;
            if (name.IndexOf('/') >= 0)
            {
                string path = name.TrimStart('/');
                int slash = path.IndexOf('/');
                string first = slash < 0 ? path : path.Substring(0, slash);
                string rest = slash < 0 ? null : path.Substring(slash + 1);
                foreach (GameObject go in Engine.SceneObjects())
                {
                    if (go.m_Transform.m_Parent != null || go.m_Name != first) continue;
                    Transform t = rest == null ? go.m_Transform : go.m_Transform.Find(rest);
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                return null;
            }
            foreach (GameObject go in Engine.SceneObjects())
                if (go.m_Name == name && go.activeInHierarchy) return go;
            return null;
        }
    }
}
