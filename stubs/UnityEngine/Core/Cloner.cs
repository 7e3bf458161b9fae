// Stand-in for the Unity engine (UnityEngine): Instantiate's copy of a hierarchy. Not Unity's code.
#pragma warning disable SYSLIB0050
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        static readonly Assembly engine = typeof(Object).Assembly;
        static readonly HashSet<Type> bookkeeping = new HashSet<Type> { typeof(Object), typeof(Component), typeof(Behaviour), typeof(MonoBehaviour), typeof(Transform), typeof(GameObject) };
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        internal static Object Clone(Object original, Transform parent, bool stays, Vector3? pos, Quaternion? rot)
        {
            if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
            var srcGo = original as GameObject ?? (original as Component)?.gameObject;
            if (srcGo == null)
            {
                // Other objects are copied field by field without following references, so their
                // reference fields are shared with the original; Unity clones them through
                // serialization instead.
                var c = original.ShallowCopy();
                c.destroyed = false; c.destroyAt = -1; c._name = original.name + "(Clone)";
                return c;
            }
            var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            var pairs = new List<KeyValuePair<Component, Component>>();
            var copy = CopyTree(srcGo, map, pairs);
            copy._name = srcGo.name + "(Clone)";
            foreach (var p in pairs)
            {
                CopyFields(p.Key, p.Value, p.Key.GetType(), map);
                if (p.Key is Behaviour b) ((Behaviour)p.Value)._enabled = b._enabled;
            }
            var t = copy.transform;
            if (parent != null) t.SetParent(parent, stays);
            if (pos.HasValue) { t.position = pos.Value; t.rotation = rot ?? Quaternion.identity; }
            Register(copy);
            EngineHost.Refresh(copy);
            return (Object)map[original];
        }

        static void Register(GameObject go)
        {
            go.template = false;
            EngineHost.scene.Add(go);
            foreach (var ch in go.transform.children) Register(ch.gameObject);
        }

        static GameObject CopyTree(GameObject src, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            var g = new GameObject(src.name, true, false) { tag = src.tag, layer = src.layer };
            g._active = src._active;
            map[src] = g;
            foreach (var c in src.components)
            {
                if (c.destroyed) continue;
                var n = (Component)Activator.CreateInstance(c.GetType(), true);
                n._gameObject = g;
                g.components.Add(n);
                map[c] = n;
                if (c is Transform st)
                {
                    var nt = (Transform)n;
                    g.SetTransform(nt);
                    nt._localPosition = st._localPosition; nt.localRotation = st.localRotation; nt.localScale = st.localScale;
                }
                pairs.Add(new KeyValuePair<Component, Component>(c, n));
            }
            foreach (var ch in src.transform.children)
            {
                var cg = CopyTree(ch.gameObject, map, pairs);
                cg.transform._parent = g.transform;
                g.transform.children.Add(cg.transform);
            }
            return g;
        }

        static void CopyFields(object src, object dst, Type type, Dictionary<object, object> map)
        {
            for (var t = type; t != null && t != typeof(object) && t != typeof(ValueType) && !bookkeeping.Contains(t); t = t.BaseType)
            {
                bool eng = t.Assembly == engine;
                foreach (var f in t.GetFields(All))
                {
                    if (f.IsLiteral) continue;
                    if (!eng && (f.IsInitOnly || (f.Attributes & FieldAttributes.NotSerialized) != 0 || !(f.IsPublic || f.IsDefined(typeof(SerializeField), false)))) continue;
                    object v;
                    if (TryCopy(f.GetValue(src), f.GetValue(dst), eng, map, out v)) f.SetValue(dst, v);
                }
            }
        }

        static bool TryCopy(object value, object fresh, bool eng, Dictionary<object, object> map, out object result)
        {
            result = value;
            if (value == null) return true;
            if (value is Delegate || value is IDictionary) return false;
            var type = value.GetType();
            if (value is string || type.IsValueType) return true;
            object mapped;
            if (map.TryGetValue(value, out mapped)) { result = mapped; return true; }
            if (value is Object) return true;
            if (value is Array arr)
            {
                var na = Array.CreateInstance(type.GetElementType(), arr.Length);
                map[value] = na;
                for (int i = 0; i < arr.Length; i++) na.SetValue(CopyElement(arr.GetValue(i), map), i);
                result = na; return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(type);
                map[value] = nl;
                foreach (var e in (IList)value) if (!(e is Delegate)) nl.Add(CopyElement(e, map));
                result = nl; return true;
            }
            if ((type.Attributes & TypeAttributes.Serializable) != 0 && !(value is IEnumerable))
            {
                var n = Activator.CreateInstance(type, true);
                // The map keeps one copy per source object, so a serializable object referenced
                // twice stays shared and cycles end; Unity's serializer gives each field its own
                // copy.
                map[value] = n;
                CopyFields(value, n, type, map);
                result = n; return true;
            }
            return eng && fresh == null;
        }

        static object CopyElement(object e, Dictionary<object, object> map)
        {
            object r;
            return TryCopy(e, null, true, map, out r) ? r : e;
        }
    }
}
