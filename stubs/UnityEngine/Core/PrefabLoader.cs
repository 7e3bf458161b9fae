// Stand-in for the Unity engine (UnityEngine): reads the stand-in's XML prefabs into inactive templates. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;

namespace UnityEngine
{
    internal static class PrefabLoader
    {
        static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        const BindingFlags Inst = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        public static GameObject Load(string path)
        {
            var root = XDocument.Load(path).Root;
            if (root.Name.LocalName != "GameObject") root = root.Element("GameObject");
            var names = new Dictionary<string, GameObject>();
            var work = new List<KeyValuePair<object, XElement>>();
            var go = Build(root, null, names, work);
            foreach (var w in work)
                foreach (var a in w.Value.Attributes())
                    if (!(w.Key is GameObject) || !IsGoAttr(a.Name.LocalName)) Set(w.Key, a.Name.LocalName, a.Value, names);
            foreach (var w in work)
                if (!(w.Key is GameObject))
                    foreach (var e in w.Value.Elements()) Fill(w.Key, e, names);
            return go;
        }

        static bool IsGoAttr(string n) { return n == "name"; }

        static GameObject Build(XElement el, Transform parent, Dictionary<string, GameObject> names, List<KeyValuePair<object, XElement>> work)
        {
            var go = new GameObject((string)el.Attribute("name") ?? "GameObject", true);
            if (!names.ContainsKey(go.name)) names[go.name] = go;
            // Every object built here gets a RectTransform, even one with no UI components,
            // whereas in Unity a GameObject has a plain Transform unless it is a UI object.
            var rt = go.AddComponent<RectTransform>();
            if (parent != null) { rt._parent = parent; parent.children.Add(rt); }
            work.Add(new KeyValuePair<object, XElement>(rt, new XElement("GameObject", el.Attributes().Where(a => !IsGoAttr(a.Name.LocalName)))));
            var claimed = new HashSet<Component>();
            foreach (var c in el.Elements())
            {
                string n = c.Name.LocalName;
                if (n == "GameObject") { Build(c, rt, names, work); continue; }
                var t = FindType(n);
                if (t == null) { Debug.LogError("Prefab " + go.name + ": unknown component " + n); continue; }
                Component comp = typeof(Transform).IsAssignableFrom(t) ? rt : go.components.FirstOrDefault(x => x.GetType() == t && !claimed.Contains(x));
                if (comp == null) comp = go.AddComponent(t);
                claimed.Add(comp);
                work.Add(new KeyValuePair<object, XElement>(comp, c));
            }
            return go;
        }

        internal static Type FindType(string name)
        {
            Type t;
            lock (types)
            {
                if (types.TryGetValue(name, out t)) return t;
                var asms = AppDomain.CurrentDomain.GetAssemblies().OrderBy(a => a == typeof(Object).Assembly ? 0 : 1);
                foreach (var a in asms)
                {
                    Type[] ts;
                    try { ts = a.GetTypes(); } catch (ReflectionTypeLoadException ex) { ts = ex.Types.Where(x => x != null).ToArray(); }
                    t = ts.FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x) && !x.IsAbstract);
                    if (t != null) break;
                }
                if (t != null) types[name] = t;
                return t;
            }
        }

        static void Fill(object target, XElement e, Dictionary<string, GameObject> names)
        {
            var m = Member(target.GetType(), e.Name.LocalName);
            if (m == null) { Debug.LogError("Prefab: no member " + e.Name.LocalName + " on " + target.GetType().Name); return; }
            var mt = MemberType(m);
            var et = mt.IsArray ? mt.GetElementType() : mt.IsGenericType && mt.GetGenericTypeDefinition() == typeof(List<>) ? mt.GetGenericArguments()[0] : null;
            var item = Activator.CreateInstance(et ?? mt, true);
            foreach (var a in e.Attributes()) item = SetBoxed(item, a.Name.LocalName, a.Value, names);
            foreach (var c in e.Elements()) Fill(item, c, names);
            if (et == null) { SetValue(target, m, item); return; }
            var cur = GetValue(target, m) as IList;
            var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(et));
            if (cur != null) foreach (var x in cur) list.Add(x);
            list.Add(item);
            if (mt.IsArray) { var arr = Array.CreateInstance(et, list.Count); list.CopyTo(arr, 0); SetValue(target, m, arr); }
            else SetValue(target, m, list);
        }

        static object SetBoxed(object target, string name, string value, Dictionary<string, GameObject> names) { Set(target, name, value, names); return target; }

        static void Set(object target, string name, string value, Dictionary<string, GameObject> names)
        {
            var m = Member(target.GetType(), name);
            if (m == null) { Debug.LogError("Prefab: no member " + name + " on " + target.GetType().Name); return; }
            try
            {
                var mt = MemberType(m);
                object v = Parse(value, mt, names);
                SetValue(target, m, v);
            }
            catch (Exception ex) { Debug.LogError("Prefab: cannot set " + target.GetType().Name + "." + name + " = " + value + ": " + ex.Message); }
        }

        static MemberInfo Member(Type t, string name)
        {
            for (var b = t; b != null && b != typeof(object); b = b.BaseType)
            {
                var f = b.GetField(name, Inst);
                if (f != null && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))) return f;
                var p = b.GetProperty(name, Inst);
                // Public properties with a public setter can also be set from a prefab here,
                // whereas Unity's serializer stores only fields, never properties.
                if (p != null && p.CanWrite && p.GetSetMethod() != null) return p;
            }
            return null;
        }
        static Type MemberType(MemberInfo m) { return m is FieldInfo f ? f.FieldType : ((PropertyInfo)m).PropertyType; }
        static void SetValue(object t, MemberInfo m, object v) { if (m is FieldInfo f) f.SetValue(t, v); else ((PropertyInfo)m).SetValue(t, v); }
        static object GetValue(object t, MemberInfo m) { return m is FieldInfo f ? f.GetValue(t) : ((PropertyInfo)m).GetValue(t); }

        static float Float(string s) { return float.Parse(s.Trim(), CultureInfo.InvariantCulture); }

        static object Parse(string s, Type t, Dictionary<string, GameObject> names)
        {
            if (t == typeof(string)) return s;
            if (s.StartsWith("#") && !t.IsArray && !(t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)))
            {
                GameObject go;
                if (!names.TryGetValue(s.Substring(1), out go)) throw new ArgumentException("no object named " + s.Substring(1));
                if (t == typeof(GameObject) || t == typeof(Object)) return go;
                return go.GetComponent(t) ?? throw new ArgumentException(s.Substring(1) + " has no " + t.Name);
            }
            if (t.IsEnum) return Enum.Parse(t, s, true);
            if (t == typeof(bool)) return bool.Parse(s.Trim());
            if (t.IsPrimitive) return Convert.ChangeType(s.Trim(), t, CultureInfo.InvariantCulture);
            Type et = t.IsArray ? t.GetElementType() : t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>) ? t.GetGenericArguments()[0] : null;
            if (et != null)
            {
                var parts = s.Length == 0 ? new string[0] : s.Split(',');
                var list = (IList)Activator.CreateInstance(typeof(List<>).MakeGenericType(et));
                foreach (var x in parts) list.Add(Parse(et == typeof(string) ? x : x.Trim(), et, names));
                if (!t.IsArray) return list;
                var arr = Array.CreateInstance(et, list.Count); list.CopyTo(arr, 0); return arr;
            }
            var p = s.Length == 0 ? new float[0] : s.Split(',').Select(Float).ToArray();
            float P(int i, float d) { return i < p.Length ? p[i] : d; }
            if (t == typeof(Vector2)) return new Vector2(P(0, 0), P(1, 0));
            if (t == typeof(Vector3)) return new Vector3(P(0, 0), P(1, 0), P(2, 0));
            if (t == typeof(Color)) return new Color(P(0, 0), P(1, 0), P(2, 0), P(3, 1));
            throw new ArgumentException("cannot parse a " + t.Name);
        }
    }
}
