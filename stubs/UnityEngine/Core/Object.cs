// Stand-in for the Unity engine (UnityEngine): the object model. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        internal bool destroyed;
        internal string _name = "";
        internal float destroyAt = -1;

        public virtual string name { get { return _name; } set { _name = value; } }
        internal Object ShallowCopy() { return (Object)MemberwiseClone(); }
        public override string ToString() { return name + " (" + GetType().Name + ")"; }

        static bool IsNull(Object o) { return ReferenceEquals(o, null) || o.destroyed; }
        public static bool operator ==(Object a, Object b)
        {
            bool an = IsNull(a), bn = IsNull(b);
            if (an || bn) return an && bn;
            return ReferenceEquals(a, b);
        }
        public static bool operator !=(Object a, Object b) { return !(a == b); }
        public static implicit operator bool(Object o) { return !IsNull(o); }
        public override bool Equals(object o) { return o is Object ob ? this == ob : (o == null && IsNull(this)); }
        public override int GetHashCode() { return base.GetHashCode(); }

        public static void Destroy(Object obj) { Destroy(obj, 0f); }
        public static void Destroy(Object obj, float t)
        {
            if (IsNull(obj)) return;
            float at = Time.time + Math.Max(0f, t);
            if (obj.destroyAt >= 0 && obj.destroyAt <= at) return;
            obj.destroyAt = at;
            if (!EngineHost.pendingDestroy.Contains(obj)) EngineHost.pendingDestroy.Add(obj);
        }
        public static void DestroyObject(Object obj) { Destroy(obj, 0f); }
        public static void DestroyObject(Object obj, float t) { Destroy(obj, t); }
        /// <summary>
        /// Does nothing in this stub, while Unity marks the object so that it survives loading
        /// another scene.
        /// </summary>
        public static void DontDestroyOnLoad(Object target) { }

        public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
        public static Object FindObjectOfType(Type t)
        {
            foreach (var go in EngineHost.AllObjects)
            {
                if (!go.activeInHierarchy) continue;
                if (t.IsInstanceOfType(go)) return go;
                var c = go.GetComponent(t);
                if (c != null) return c;
            }
            return null;
        }

        public static T Instantiate<T>(T original) where T : Object { return (T)Cloner.Clone(original, null, false, null, null); }
        public static T Instantiate<T>(T original, Transform parent) where T : Object { return (T)Cloner.Clone(original, parent, false, null, null); }
        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object { return (T)Cloner.Clone(original, parent, false, position, rotation); }
    }

    public class GameObject : Object
    {
        internal List<Component> components = new List<Component>();
        internal bool _active = true;
        internal bool template;
        Transform _transform;

        public GameObject(string name) : this(name, false) { }
        public GameObject(string name, params Type[] components) : this(name, false)
        {
            foreach (var t in components) AddComponent(t);
        }
        internal GameObject(string name, bool template, bool addTransform = true)
        {
            _name = name;
            this.template = template;
            if (addTransform) { var t = new Transform(); t._gameObject = this; components.Add(t); _transform = t; }
            if (!template) EngineHost.scene.Add(this);
        }

        public Transform transform { get { return _transform; } }
        internal void SetTransform(Transform t) { _transform = t; }
        /// <summary>
        /// Accepts any string here, whereas Unity reports an error for a tag not defined in the
        /// project's tag list.
        /// </summary>
        public string tag { get; set; } = "Untagged";
        /// <summary>
        /// No range check here, while Unity accepts only layers 0 to 31 and reports an error for
        /// others.
        /// </summary>
        public int layer { get; set; }
        public bool activeSelf { get { return _active; } }
        public bool activeInHierarchy
        {
            get
            {
                if (template || destroyed || !_active) return false;
                var p = (object)_transform == null ? null : _transform.parent;
                return (object)p == null || p.gameObject.activeInHierarchy;
            }
        }

        public void SetActive(bool value)
        {
            if (_active == value) return;
            _active = value;
            EngineHost.Refresh(this);
        }

        public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
        public Component AddComponent(Type type)
        {
            if (destroyed) return null;
            for (var b = type; b != null && b != typeof(Component); b = b.BaseType)
                foreach (RequireComponent r in b.GetCustomAttributes(typeof(RequireComponent), false))
                    if (r.m_Type0 != type && GetComponent(r.m_Type0) == null) AddComponent(r.m_Type0);
            if (type == typeof(Transform)) return _transform;
            if (typeof(Transform).IsAssignableFrom(type))
            {
                if (_transform is RectTransform) return _transform;
                var rt = (Transform)Activator.CreateInstance(type, true);
                rt._gameObject = this;
                _transform.ReplaceWith(rt);
                components[components.IndexOf(_transform)] = rt;
                _transform = rt;
                return rt;
            }
            var c = (Component)Activator.CreateInstance(type, true);
            c._gameObject = this;
            components.Add(c);
            EngineHost.Sync(c);
            return c;
        }

        public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
        public Component GetComponent(Type type)
        {
            foreach (var c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>() { return components.Where(c => !c.destroyed && c is T).Cast<T>().ToArray(); }
        public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
        public T GetComponentInChildren<T>(bool includeInactive) { return GetComponentsInChildren<T>(includeInactive).FirstOrDefault(); }
        public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            var l = new List<Component>(); Collect(typeof(T), includeInactive, l); return l.Cast<T>().ToArray();
        }
        void Collect(Type type, bool includeInactive, List<Component> l)
        {
            if (!includeInactive && !_active) return;
            foreach (var c in components) if (!c.destroyed && type.IsInstanceOfType(c)) l.Add(c);
            foreach (var ch in _transform.children.ToArray()) ch.gameObject.Collect(type, includeInactive, l);
        }

        public void SendMessage(string methodName) { SendMessage(methodName, null); }
        /// <summary>
        /// A name that no component implements is silently ignored here. By default Unity logs an
        /// error when a SendMessage finds no receiver.
        /// </summary>
        public void SendMessage(string methodName, object value)
        {
            foreach (var c in components.ToArray())
                if (!c.destroyed) Messages.InvokeOptionalArg(c, methodName, value);
        }

        public static GameObject Find(string name)
        {
            if (name == null) return null;
            if (name.Contains('/'))
            {
                var parts = name.TrimStart('/').Split(new[] { '/' }, 2);
                foreach (var go in EngineHost.scene.ToArray())
                    if (go.activeInHierarchy && go.transform.parent == null && go.name == parts[0])
                    {
                        var t = parts.Length > 1 ? go.transform.Find(parts[1]) : go.transform;
                        if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                    }
                return null;
            }
            foreach (var go in EngineHost.scene.ToArray())
                if (!go.destroyed && go.name == name && go.activeInHierarchy) return go;
            return null;
        }
    }

    public class Component : Object
    {
        internal GameObject _gameObject;
        internal bool awoken, enabledState, started;

        public GameObject gameObject { get { return _gameObject; } }
        public Transform transform { get { return (object)_gameObject == null ? null : _gameObject.transform; } }
        public override string name { get { return (object)_gameObject == null ? _name : _gameObject.name; } set { if ((object)_gameObject != null) _gameObject.name = value; else _name = value; } }
        public string tag { get { return _gameObject.tag; } set { _gameObject.tag = value; } }

        public T GetComponent<T>() { return _gameObject.GetComponent<T>(); }
        public T[] GetComponents<T>() { return _gameObject.GetComponents<T>(); }
        public T GetComponentInChildren<T>() { return _gameObject.GetComponentInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>() { return _gameObject.GetComponentsInChildren<T>(false); }
        public T[] GetComponentsInChildren<T>(bool includeInactive) { return _gameObject.GetComponentsInChildren<T>(includeInactive); }
        public void SendMessage(string methodName) { _gameObject.SendMessage(methodName, null); }
    }

    public abstract class Behaviour : Component
    {
        internal bool _enabled = true;
        public bool enabled
        {
            get { return _enabled; }
            set { if (_enabled == value) return; _enabled = value; if ((object)_gameObject != null && !destroyed) EngineHost.Sync(this); }
        }
        public bool isActiveAndEnabled { get { return !destroyed && _enabled && (object)_gameObject != null && _gameObject.activeInHierarchy; } }
        internal virtual void EngineUpdate() { }
    }

    public class MonoBehaviour : Behaviour
    {
        internal List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(System.Collections.IEnumerator routine)
        {
            if (routine == null) return null;
            var co = new Coroutine(this, routine);
            if (destroyed || !gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
                co.done = true;
                return co;
            }
            coroutines.Add(co);
            co.Advance();
            return co;
        }
        public void StopCoroutine(Coroutine routine) { if (routine != null) { routine.done = true; coroutines.Remove(routine); } }
        public void StopAllCoroutines() { foreach (var c in coroutines.ToArray()) StopCoroutine(c); }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
    }
    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Class)] public sealed class ExecuteInEditMode : Attribute { }
}
