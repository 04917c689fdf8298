// Stand-in for Unity's UnityEngine.Object (the engine is not rebuilt): name, instance id, Unity's "destroyed equals null", Instantiate (tree copy), Destroy at the frame's end, DontDestroyOnLoad, FindObjectOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        internal int m_InstanceID = Engine.NewID();
        internal string m_Name = "";
        internal bool m_Destroyed;        // gone: compares equal to null
        internal bool m_PendingDestroy;   // Destroy() called, takes effect at the frame's end

        public string name
        {
            get
            {
                Component c = this as Component;
                if (c != null && c.m_GameObject != null) return c.m_GameObject.m_Name;
                return m_Name;
            }
            set
            {
                Component c = this as Component;
                if (c != null && c.m_GameObject != null) c.m_GameObject.m_Name = value;
                else m_Name = value;
            }
        }

        public override string ToString()
        {
            return name + " (" + GetType().FullName + ")";
        }

        public override bool Equals(object other)
        {
            Object o = other as Object;
            if (other != null && o == null) return false;
            return this == o;
        }

        public override int GetHashCode()
        {
            return m_InstanceID;
        }

        internal static bool IsNull(Object o)
        {
            return (object)o == null || o.m_Destroyed;
        }

        public static bool operator ==(Object x, Object y)
        {
            bool xn = IsNull(x), yn = IsNull(y);
            if (xn || yn) return xn && yn;
            return ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y)
        {
            return !(x == y);
        }

        public static implicit operator bool(Object o)
        {
            return !IsNull(o);
        }

        // ---------------------------------------------------------------- Instantiate

        public static Object Instantiate(Object original)
        {
            return Cloner.Clone(original, false, Vector3.zero, Quaternion.identity);
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            return Cloner.Clone(original, true, position, rotation);
        }

        public static T Instantiate<T>(T original) where T : Object
        {
            return (T)Cloner.Clone(original, false, Vector3.zero, Quaternion.identity);
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
        {
            return (T)Cloner.Clone(original, true, position, rotation);
        }

        // ---------------------------------------------------------------- Destroy

        public static void Destroy(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            Engine.ScheduleDestroy(obj, t);
        }

        public static void DestroyImmediate(Object obj)
        {
            if (IsNull(obj)) return;
            Engine.DestroyNow(obj);
        }

        // Unity 5's old name for Destroy
        public static void DestroyObject(Object obj)
        {
            Destroy(obj, 0f);
        }

        public static void DestroyObject(Object obj, float t)
        {
            Destroy(obj, t);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            if (IsNull(target)) return;
            GameObject go = target as GameObject;
            if (go == null && target is Component) go = ((Component)target).gameObject;
            if (go == null) return;
            if (go.transform.parent != null)
            {
                Console.WriteLine("DontDestroyOnLoad only works for root GameObjects or components on root GameObjects. (" + go.name + ")");
                return;
            }
            go.SetSceneFlag(true);
        }

        // ---------------------------------------------------------------- Find

        public static T FindObjectOfType<T>() where T : Object
        {
            return (T)FindObjectOfType(typeof(T));
        }

        public static Object FindObjectOfType(Type type)
        {
            foreach (Object o in Engine.FindLive(type))
                return o;
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> list = new List<T>();
            foreach (Object o in Engine.FindLive(typeof(T))) list.Add((T)o);
            return list.ToArray();
        }

        public static Object[] FindObjectsOfType(Type type)
        {
            return new List<Object>(Engine.FindLive(type)).ToArray();
        }
    }

    // Instantiate: copies a GameObject tree with its components, serialized fields copied, references inside the tree remapped
    internal static class Cloner
    {
        const int MaxDepth = 10;
        static readonly object Skip = new object();

        internal static Object Clone(Object original, bool placed, Vector3 position, Quaternion rotation)
        {
            if (Object.IsNull(original)) throw new ArgumentException("The Object you want to instantiate is null.");
            GameObject srcGo = original as GameObject;
            Component srcComp = original as Component;
            if (srcGo == null && srcComp == null)
            {
                // an asset (Material, TextAsset ...): a shallow copy
                Object copy = (Object)typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(original, null);
                // MemberwiseClone leaves the copy sharing every reference-type field, such as
                // arrays and lists, with the original. Unity gives a ScriptableObject copy its own
                // serialized lists and arrays.
                copy.m_InstanceID = Engine.NewID();
                copy.m_Name = original.m_Name + "(Clone)";
                return copy;
            }
            if (srcGo == null) srcGo = srcComp.gameObject;

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            Engine.BeginLoading();
            GameObject root;
            try
            {
                root = CopyTree(srcGo, null, map);
                root.m_Name = srcGo.m_Name + "(Clone)";
                Transform t = root.transform;
                t.localScale = srcGo.transform.localScale;
                if (placed)
                {
                    t.localPosition = position;
                    t.localRotation = rotation;
                }
                else
                {
                    t.localPosition = srcGo.transform.position;
                    t.localRotation = srcGo.transform.rotation;
                }
                foreach (KeyValuePair<Object, Object> kv in new List<KeyValuePair<Object, Object>>(map))
                {
                    Component sc = kv.Key as Component;
                    if (sc == null || sc is Transform) continue;
                    CopyFields(sc, (Component)kv.Value, map);
                }
            }
            finally
            {
                Engine.EndLoading();
            }
            if (srcComp != null) return map[srcComp];
            return root;
        }

        static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
        {
            GameObject go = new GameObject(src.m_Name);
            go.m_ActiveSelf = src.m_ActiveSelf;
            go.m_Layer = src.m_Layer;
            go.m_Tag = src.m_Tag;
            map[src] = go;
            Transform st = src.transform;
            if (st is RectTransform) go.MakeRectTransform();
            Transform t = go.transform;
            if (parent != null) t.SetParent(parent, false);
            t.localPosition = st.localPosition;
            t.localRotation = st.localRotation;
            t.localScale = st.localScale;
            if (st is RectTransform) ((RectTransform)t).sizeDelta = ((RectTransform)st).sizeDelta;
            map[st] = t;
            foreach (Component c in src.m_Components.ToArray())
            {
                if (c is Transform || Object.IsNull(c)) continue;
                Component nc = go.AddComponentRaw(c.GetType());
                if (c is Behaviour) ((Behaviour)nc).m_Enabled = ((Behaviour)c).m_Enabled;
                map[c] = nc;
            }
            for (int i = 0; i < st.m_Children.Count; i++)
            {
                Transform ch = st.m_Children[i];
                if (Object.IsNull(ch)) continue;
                CopyTree(ch.gameObject, t, map);
            }
            return go;
        }

        // serialized fields of a game type; all data fields of a stand-in type (they stand for engine-side serialized state)
        internal static List<FieldInfo> SerializedFields(Type t)
        {
            List<FieldInfo> list;
            lock (s_Fields)
            {
                if (s_Fields.TryGetValue(t, out list)) return list;
            }
            list = new List<FieldInfo>();
            for (Type cur = t; cur != null && cur != typeof(object) && cur != typeof(MonoBehaviour) && cur != typeof(Behaviour)
                && cur != typeof(Component) && cur != typeof(Object); cur = cur.BaseType)
            {
                bool stand = IsStandIn(cur);
                foreach (FieldInfo f in cur.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsInitOnly || f.IsLiteral) continue;
#pragma warning disable SYSLIB0050
                    if (f.IsNotSerialized) continue;
#pragma warning restore SYSLIB0050
                    if (!stand && !f.IsPublic && !HasAttribute(f, "SerializeField")) continue;
                    list.Add(f);
                }
            }
            lock (s_Fields) s_Fields[t] = list;
            return list;
        }

        static readonly Dictionary<Type, List<FieldInfo>> s_Fields = new Dictionary<Type, List<FieldInfo>>();

        internal static bool IsStandIn(Type t)
        {
            return t.Assembly == typeof(Object).Assembly;
        }

        internal static bool HasAttribute(MemberInfo m, string name)
        {
            foreach (object a in m.GetCustomAttributes(false))
                if (a.GetType().Name == name || a.GetType().Name == name + "Attribute") return true;
            return false;
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            foreach (FieldInfo f in SerializedFields(src.GetType()))
            {
                object v = CopyValue(f.GetValue(src), map, 0, IsStandIn(f.DeclaringType));
                if (v != Skip) f.SetValue(dst, v);
            }
        }

        static object CopyValue(object v, Dictionary<Object, Object> map, int depth, bool standIn)
        {
            if (v == null) return null;
            Object uo = v as Object;
            if (uo != null)
            {
                Object mapped;
                if (map.TryGetValue(uo, out mapped)) return mapped;
                return v;
            }
            Type t = v.GetType();
            if (t.IsPrimitive || t.IsEnum || v is string) return v;
            if (v is Delegate) return standIn ? v : Skip;
            // A struct is returned as one value, so an Object reference inside it still points
            // into the source tree and a list inside it stays shared. Unity serializes a
            // [Serializable] struct field by field and remaps its references to objects inside the
            // copied tree.
            if (t.IsValueType) return v;
            if (depth >= MaxDepth) return Skip;
            if (t.IsArray)
            {
                Array a = (Array)v;
                // Unity does not serialize multidimensional arrays, so its clone keeps the field's
                // initializer. Here the copy gets a shallow clone of the array, whose elements are
                // shared with the original.
                if (a.Rank != 1) return a.Clone();
                Array na = Array.CreateInstance(t.GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++)
                {
                    object e = CopyValue(a.GetValue(i), map, depth + 1, standIn);
                    if (e != Skip) na.SetValue(e, i);
                }
                return na;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList l = (IList)v;
                IList nl = (IList)Activator.CreateInstance(t);
                foreach (object e in l)
                {
                    object ne = CopyValue(e, map, depth + 1, standIn);
                    nl.Add(ne == Skip ? null : ne);
                }
                return nl;
            }
            if (t.IsDefined(typeof(SerializableAttribute), false) || IsStandIn(t))
            {
                object n = NewInstance(t);
                if (n == null) return v;
                foreach (FieldInfo f in SerializedFields(t))
                {
                    object fv = CopyValue(f.GetValue(v), map, depth + 1, IsStandIn(f.DeclaringType));
                    if (fv != Skip) f.SetValue(n, fv);
                }
                return n;
            }
            // not serializable: Unity would not keep it (the copy keeps its initializer); a stand-in's own holder keeps the reference
            return standIn ? v : Skip;
        }

        internal static object NewInstance(Type t)
        {
            try
            {
                return Activator.CreateInstance(t, true);
            }
            catch (Exception)
            {
                try
                {
                    return System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(t);
                }
                catch (Exception)
                {
                    return null;
                }
            }
        }
    }
}
