// Stand-in for Unity's UnityEngine.Resources and TextAsset (the engine is not rebuilt): data files shipped under Resources/ load as TextAssets; any other path gives a blank placeholder prefab carrying the game's MonoBehaviour of that name.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        internal byte[] m_Bytes = new byte[0];
        internal string m_Text = "";

        public TextAsset()
        {
        }

        public string text
        {
            get { return m_Text; }
        }

        public byte[] bytes
        {
            get { return m_Bytes; }
        }

        public override string ToString()
        {
            return m_Text;
        }
    }

    public sealed class Resources
    {
        static readonly Dictionary<string, Object> s_Cache = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            if (path == null) return null;
            Object o;
            if (s_Cache.TryGetValue(path, out o) && !Object.IsNull(o)) return o;
            o = LoadText(path);
            // A path with no matching file yields a fresh placeholder GameObject here, never null;
            // Unity's Resources.Load returns null for a missing asset, so a null check after
            // loading never fires in this stub.
            if (o == null) o = MakePrefab(path);
            s_Cache[path] = o;
            return o;
        }

        public static T Load<T>(string path) where T : Object
        {
            Object o = Load(path);
            if (o is T) return (T)o;
            GameObject go = o as GameObject;
            if (go != null && typeof(Component).IsAssignableFrom(typeof(T))) return go.GetComponent<T>();
            return null;
        }

        internal static void Reset()
        {
            s_Cache.Clear();
        }

        // <AppContext.BaseDirectory>/Resources/<path>.<any extension>, names compared without case as Unity does
        static TextAsset LoadText(string path)
        {
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources");
            string[] parts = path.Replace('\\', '/').Split('/');
            for (int i = 0; i < parts.Length - 1; i++)
            {
                if (!Directory.Exists(dir)) return null;
                string next = null;
                foreach (string d in Directory.GetDirectories(dir))
                {
                    if (string.Equals(Path.GetFileName(d), parts[i], StringComparison.OrdinalIgnoreCase))
                    {
                        next = d;
                        if (Path.GetFileName(d) == parts[i]) break;
                    }
                }
                if (next == null) return null;
                dir = next;
            }
            if (!Directory.Exists(dir)) return null;
            string last = parts[parts.Length - 1];
            string file = null;
            foreach (string f in Directory.GetFiles(dir))
            {
                if (f.EndsWith(".meta", StringComparison.OrdinalIgnoreCase)) continue;
                if (!string.Equals(Path.GetFileNameWithoutExtension(f), last, StringComparison.OrdinalIgnoreCase)) continue;
                file = f;
                if (Path.GetFileNameWithoutExtension(f) == last) break;
            }
            if (file == null) return null;
            // Any matching file, whatever its extension, becomes a TextAsset here; in Unity an
            // image or other imported asset loads as its own asset type, not as text.
            TextAsset ta = new TextAsset();
            ta.m_Name = Path.GetFileNameWithoutExtension(file);
            ta.m_Bytes = File.ReadAllBytes(file);
            ta.m_Text = File.ReadAllText(file, Encoding.UTF8);
            return ta;
        }

        // a GameObject asset (not in the scene) named after the path's last part, with the game's MonoBehaviour of that name
        static GameObject MakePrefab(string path)
        {
            string name = path;
            int slash = name.LastIndexOf('/');
            if (slash >= 0) name = name.Substring(slash + 1);
            GameObject go;
            Engine.s_AssetMode++;
            try
            {
                go = new GameObject(name);
                Type t = Engine.FindType(name, typeof(MonoBehaviour));   // src types are global
                if (t != null) go.AddComponent(t);
                foreach (Component c in go.m_Components.ToArray()) Placeholders.Fill(c, 0);
                Action<GameObject> build;
                if (Engine.s_PrefabBuilders.TryGetValue(path, out build) || Engine.s_PrefabBuilders.TryGetValue(name, out build))
                {
                    try
                    {
                        build(go);
                    }
                    catch (Exception e)
                    {
                        Engine.Report(e);
                    }
                    foreach (Component c in go.m_Components.ToArray()) Placeholders.Fill(c, 0); // components the builder added
                }
            }
            finally
            {
                Engine.s_AssetMode--;
            }
            return go;
        }
    }

    // blank placeholders for the null serialized fields of the game's components (the Inspector content is missing)
    internal static class Placeholders
    {
        /// <summary>
        /// Unity stops nesting serializable classes at a depth of 10; this stub stops filling them
        /// at 3, so deeper fields stay null.
        /// </summary>
        const int MaxDepth = 3;

        internal static void Fill(Component c, int depth)
        {
            if (Object.IsNull(c) || Cloner.IsStandIn(c.GetType())) return;
            FillFields(c, c.transform, depth);
        }

        static void FillFields(object target, Transform owner, int depth)
        {
            foreach (FieldInfo f in Cloner.SerializedFields(target.GetType()))
            {
                if (Cloner.IsStandIn(f.DeclaringType)) continue;
                object v = f.GetValue(target);
                if (v is Object)
                {
                    if (!Object.IsNull((Object)v)) continue;
                }
                else if (v != null)
                {
                    Type vt = v.GetType();
                    if (!vt.IsValueType && !(v is string) && !(v is IEnumerable) && !Cloner.IsStandIn(vt) && vt.IsDefined(typeof(SerializableAttribute), false) && depth < MaxDepth)
                        FillFields(v, owner, depth + 1);
                    continue;
                }
                object nv = Blank(f.FieldType, f.Name, owner, depth);
                if (nv != null) f.SetValue(target, nv);
            }
        }

        static HashSet<Type> s_BaseStandIns;

        // a stand-in that other stand-ins derive from (Collider, Renderer, Graphic, Selectable ...): abstract in spirit
        static bool IsBaseStandIn(Type t)
        {
            if (s_BaseStandIns == null)
            {
                HashSet<Type> set = new HashSet<Type>();
                foreach (Type x in typeof(Object).Assembly.GetTypes())
                    if (x.BaseType != null && Cloner.IsStandIn(x.BaseType)) set.Add(x.BaseType);
                s_BaseStandIns = set;
            }
            return Cloner.IsStandIn(t) && s_BaseStandIns.Contains(t);
        }

        static GameObject Child(string name, Transform owner)
        {
            GameObject go = new GameObject(name);
            go.transform.SetParent(owner, false);
            return go;
        }

        static object Blank(Type t, string name, Transform owner, int depth)
        {
            if (t == typeof(string)) return "";
            if (t.IsValueType || t.IsInterface || t.IsGenericTypeDefinition) return null;
            if (t.IsArray) return Array.CreateInstance(t.GetElementType(), 0);
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
            // Unity leaves an unassigned GameObject, Transform or component reference null; this
            // stub instead creates a child object named after the field, so such fields are never
            // null after Fill.
            if (t == typeof(GameObject)) return Child(name, owner);
            if (t == typeof(Transform)) return Child(name, owner).transform;
            if (t == typeof(RectTransform))
            {
                GameObject go = Child(name, owner);
                go.MakeRectTransform();
                return go.transform;
            }
            if (typeof(Component).IsAssignableFrom(t))
            {
                if (t.IsAbstract || IsBaseStandIn(t) || depth >= MaxDepth) return null;
                GameObject go = Child(name, owner);
                Component c = go.AddComponent(t);
                foreach (Component cc in go.m_Components.ToArray()) Fill(cc, depth + 1);
                return c;
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                if (t.IsAbstract) return null;
                Object o = Cloner.NewInstance(t) as Object;
                if (o != null) o.m_Name = name;
                return o;
            }
            if (t.IsAbstract || typeof(Delegate).IsAssignableFrom(t)) return null;
            if (Cloner.IsStandIn(t)) return Cloner.NewInstance(t); // AnimationCurve, UnityEvent ...: Unity never leaves them null
            if (!t.IsDefined(typeof(SerializableAttribute), false)) return null;
            if (depth >= MaxDepth) return null;
            object inst = Cloner.NewInstance(t);
            if (inst != null) FillFields(inst, owner, depth + 1);
            return inst;
        }
    }
}
