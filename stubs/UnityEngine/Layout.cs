// Stand-in for Unity's scene and prefab loading (not a Unity API): builds objects from the plain
// .layout text of Scenes/ and Resources/, and copies objects for Instantiate as Unity's
// serializer would. Unity is a host these machines lack.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    static class Cloner
    {
        public static GameObject Clone(GameObject original, Transform parent)
        {
            var map = new Dictionary<object, object>();
            GameObject copy = CopyTree(original, map);
            copy.name = original.name + "(Clone)";
            foreach (var pair in map.ToList())
                if (pair.Key is Component src) CopyFields(src, (Component)pair.Value, map);
            if (parent == null) Engine.Roots.Add(copy);
            else { copy.transform.m_Parent = parent; parent.m_Children.Add(copy.transform); }
            if (copy.activeInHierarchy) Engine.Activate(copy);
            return copy;
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map)
        {
            var dst = new GameObject(src.name, false) { m_ActiveSelf = src.m_ActiveSelf };
            map[src] = dst;
            foreach (Component c in src.m_Components)
                map[c] = c is Transform ? dst.transform : dst.AttachNew(c.GetType());
            foreach (Transform child in src.transform.m_Children)
            {
                GameObject cc = CopyTree(child.gameObject, map);
                cc.transform.m_Parent = dst.transform;
                dst.transform.m_Children.Add(cc.transform);
            }
            return dst;
        }

        internal static IEnumerable<FieldInfo> SerializedFields(Type type)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null && t != typeof(Component) && t != typeof(Object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(flags))
                    if ((f.IsPublic && !f.IsNotSerialized) || f.IsDefined(typeof(SerializeField), false))
                        if (Serializable(f.FieldType)) yield return f;
        }

        static bool Serializable(Type t)
        {
            // Unity serializes neither jagged arrays nor lists of lists, but this recursion
            // accepts both.
            if (t.IsArray) return Serializable(t.GetElementType());
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
            return typeof(Object).IsAssignableFrom(t) || t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsDefined(typeof(SerializableAttribute), false);
        }

        static void CopyFields(Component src, Component dst, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in SerializedFields(src.GetType()))
                f.SetValue(dst, Remap(f.GetValue(src), map));
        }

        static object Remap(object value, Dictionary<object, object> map)
        {
            if (value is Object o) return map.TryGetValue(o, out object m) ? m : o;
            if (value is Array a)
            {
                var copy = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
                for (int i = 0; i < a.Length; i++) copy.SetValue(Remap(a.GetValue(i), map), i);
                return copy;
            }
            if (value is IList list && value.GetType().IsGenericType)
            {
                var copy = (IList)Activator.CreateInstance(value.GetType());
                foreach (object item in list) copy.Add(Remap(item, map));
                return copy;
            }
            // Unity's Instantiate gives the clone its own copy of every Serializable class
            // instance and remaps references held inside them and inside structs. Here such values
            // come back unchanged, so the clone shares those instances with the original, and
            // references within them still point into the original tree.
            return value;
        }
    }

    /// <summary>Reads the .layout format: one object a line, two spaces of indent a level.</summary>
    public static class Layout
    {
        static readonly Dictionary<string, Type> s_Types = new Dictionary<string, Type>();

        static Type FindType(string name)
        {
            if (s_Types.TryGetValue(name, out Type t)) return t;
            t = AppDomain.CurrentDomain.GetAssemblies()
                .SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null); } })
                .FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
            return s_Types[name] = t ?? throw new FormatException("Unknown component type: " + name);
        }

        /// <summary>Builds the roots of a layout; they are templates until the caller places them.</summary>
        public static List<GameObject> Build(string text, string source)
        {
            var roots = new List<GameObject>();
            var stack = new List<GameObject>();
            var refs = new List<Action<List<GameObject>>>();
            int lineNo = 0;
            foreach (string raw in text.Replace("\r", "").Split('\n'))
            {
                lineNo++;
                if (raw.Trim().Length == 0 || raw.TrimStart().StartsWith("#")) continue;
                int depth = (raw.Length - raw.TrimStart(' ').Length) / 2;
                string line = raw.Trim();
                int colon = line.IndexOf(':');
                string name = (colon < 0 ? line : line.Substring(0, colon)).Trim().Trim('"');
                var go = new GameObject(name, false);
                if (depth == 0) { go.m_IsAsset = true; roots.Add(go); }
                else
                {
                    if (depth > stack.Count) throw new FormatException(source + ":" + lineNo + ": indent too deep");
                    Transform p = stack[depth - 1].transform;
                    go.transform.m_Parent = p;
                    p.m_Children.Add(go.transform);
                }
                if (stack.Count > depth) stack.RemoveRange(depth, stack.Count - depth);
                stack.Add(go);
                if (colon < 0) continue;
                foreach (string item in SplitTop(line.Substring(colon + 1)))
                {
                    if (item == "inactive") { go.m_ActiveSelf = false; continue; }
                    int paren = item.IndexOf('(');
                    Type type = FindType(paren < 0 ? item : item.Substring(0, paren).Trim());
                    Component c = typeof(Transform).IsAssignableFrom(type) ? go.transform : go.GetComponent(type) ?? go.AttachNew(type);
                    // As in Unity, a serialized string field that the layout leaves out is "", not null.
                    foreach (FieldInfo f in Cloner.SerializedFields(type))
                        if (f.FieldType == typeof(string) && f.GetValue(c) == null) f.SetValue(c, "");
                    if (paren < 0) continue;
                    string args = item.Substring(paren + 1, item.LastIndexOf(')') - paren - 1);
                    foreach (string arg in SplitTop(args))
                    {
                        int eq = arg.IndexOf('=');
                        Set(c, arg.Substring(0, eq).Trim(), arg.Substring(eq + 1).Trim(), refs, source + ":" + lineNo);
                    }
                }
            }
            foreach (var r in refs) r(roots);
            return roots;
        }

        static List<string> SplitTop(string s)
        {
            var parts = new List<string>();
            int depth = 0, start = 0;
            bool quoted = false;
            for (int i = 0; i < s.Length; i++)
            {
                char ch = s[i];
                if (ch == '"') quoted = !quoted;
                else if (quoted) continue;
                else if (ch == '(' || ch == '[') depth++;
                else if (ch == ')' || ch == ']') depth--;
                else if (ch == ',' && depth == 0) { parts.Add(s.Substring(start, i - start).Trim()); start = i + 1; }
            }
            parts.Add(s.Substring(start).Trim());
            return parts.Where(p => p.Length > 0).ToList();
        }

        static void Set(Component c, string member, string value, List<Action<List<GameObject>>> refs, string where)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            FieldInfo f = null;
            for (Type t = c.GetType(); t != null && f == null; t = t.BaseType) f = t.GetField(member, flags | BindingFlags.DeclaredOnly);
            PropertyInfo p = f == null ? c.GetType().GetProperty(member, flags) : null;
            if (f == null && (p == null || !p.CanWrite)) throw new FormatException(where + ": " + c.GetType().Name + " has no field " + member);
            Type type = f?.FieldType ?? p.PropertyType;
            Action<object> assign = v => { if (f != null) f.SetValue(c, v); else p.SetValue(c, v); };
            if (value.Contains('@'))
                refs.Add(roots => assign(Convert(value, type, roots, where)));
            else
                assign(Convert(value, type, null, where));
        }

        static object Convert(string s, Type type, List<GameObject> roots, string where)
        {
            s = s.Trim();
            if (type.IsArray || (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>)))
            {
                Type el = type.IsArray ? type.GetElementType() : type.GetGenericArguments()[0];
                List<object> items = SplitTop(s.Trim('[', ']')).Select(x => Convert(x, el, roots, where)).ToList();
                if (type.IsArray)
                {
                    Array a = Array.CreateInstance(el, items.Count);
                    for (int i = 0; i < items.Count; i++) a.SetValue(items[i], i);
                    return a;
                }
                var list = (IList)Activator.CreateInstance(type);
                foreach (object o in items) list.Add(o);
                return list;
            }
            if (s.StartsWith("@"))
            {
                string[] path = s.Substring(1).Split('/');
                GameObject root = roots.FirstOrDefault(r => r.name == path[0]) ?? throw new FormatException(where + ": no object " + s);
                Transform t = path.Length == 1 ? root.transform : root.transform.Find(string.Join("/", path.Skip(1)));
                if (t == null) throw new FormatException(where + ": no object " + s);
                if (type == typeof(GameObject) || type == typeof(Object)) return t.gameObject;
                return t.gameObject.GetComponent(type) ?? throw new FormatException(where + ": " + s + " has no " + type.Name);
            }
            if (type == typeof(string)) return s.Trim('"');
            if (type.IsEnum) return Enum.Parse(type, s);
            if (type == typeof(bool)) return bool.Parse(s);
            float[] n = s.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(x => float.Parse(x, CultureInfo.InvariantCulture)).ToArray();
            if (type == typeof(Vector2)) return new Vector2(n[0], n[1]);
            if (type == typeof(Vector3)) return new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0);
            return System.Convert.ChangeType(s, type, CultureInfo.InvariantCulture);
        }
    }
}
