// Stand-in for UnityEngine.GameObject: components, activation, lookups; placeholder objects are lenient (see IsLenientType).
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool lenient;   // placeholder asset (or cloned from / found under one): lookups fill in what is missing
        internal bool isAsset;   // not in the scene: no life cycle, not found by scene searches
        internal bool activeFlag = true;
        readonly Transform tr;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, false, true) { }
        public GameObject(string name, params Type[] components) : this(name, false, true)
        {
            foreach (Type t in components) AddComponent(t);
        }
        internal GameObject(string name, bool asset, bool active)
        {
            this.name = name;
            isAsset = asset;
            activeFlag = active;
            // Every object gets a RectTransform here, even outside UI, unlike Unity, where only UI
            // objects have one.
            tr = new RectTransform();
            tr.gameObject = this;
            components.Add(tr);
            if (!asset) Scene.roots.Add(this);
        }

        public Transform transform => tr;
        public GameObject gameObject => this;
        public string tag { get; set; } = "Untagged";
        public int layer { get; set; }
        public bool CompareTag(string t) => tag == t;
        public bool activeSelf => activeFlag;
        public bool activeInHierarchy => !destroyed && !dying && activeFlag && (tr.parent_ == null ? !isAsset : tr.parent_.gameObject.activeInHierarchy);
        internal bool InScene => !tr.root.gameObject.isAsset;

        public void SetActive(bool value)
        {
            if (activeFlag == value || destroyed) return;
            Scene.ChangeActivation(this, () => activeFlag = value);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type)) return tr;
            foreach (RequireComponent rc in type.GetCustomAttributes<RequireComponent>(true))
                foreach (Type req in new[] { rc.m_Type0, rc.m_Type1, rc.m_Type2 })
                    if (req != null && GetComponent(req) == null) AddComponent(req);
            Component c = (Component)Activator.CreateInstance(type, true);
            c.gameObject = this;
            components.Add(c);
            if (c is MonoBehaviour mb)
            {
                Scene.behaviours.Add(mb);
                if (activeInHierarchy) mb.DoAwakeAndEnable();
            }
            return c;
        }

        // Engine-side component types (this assembly, and the plugins' renderers such as Spine's SkeletonGraphic) are filled in on placeholders.
        static bool IsLenientType(Type t) =>
            typeof(Component).IsAssignableFrom(t) && !t.IsAbstract
            && (t.Assembly == typeof(Object).Assembly || t.Assembly.GetName().Name == "Plugins");

        internal Component Find(Type type)
        {
            foreach (Component c in components) if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        /// <summary>
        /// On lenient objects a missing engine component is created on lookup, while Unity's
        /// GetComponent never adds one and returns null.
        /// </summary>
        Component FindOrAdd(Type type) => Find(type) ?? (lenient && !destroyed && IsLenientType(type) ? AddComponent(type) : null);

        public T GetComponent<T>() => (T)(object)FindOrAdd(typeof(T));
        public Component GetComponent(Type type) => FindOrAdd(type);
        public Component GetComponent(string type)
        {
            foreach (Component c in components) if (!c.destroyed && c.GetType().Name == type) return c;
            return null;
        }
        public bool TryGetComponent<T>(out T component) { component = GetComponent<T>(); return component != null; }
        public T[] GetComponents<T>() { var l = new List<T>(); GetComponents(l); return l.ToArray(); }
        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            foreach (Component c in components) if (!c.destroyed && c is T t) results.Add(t);
        }

        public T GetComponentInChildren<T>() => GetComponentInChildren<T>(false);
        public T GetComponentInChildren<T>(bool includeInactive)
        {
            foreach (T t in Collect<T>(includeInactive, true)) return t;
            return (T)(object)(lenient && IsLenientType(typeof(T)) ? FindOrAdd(typeof(T)) : null);
        }
        public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
        public T[] GetComponentsInChildren<T>(bool includeInactive) => Collect<T>(includeInactive, false).ToArray();
        public T GetComponentInParent<T>()
        {
            for (Transform t = tr; t != null; t = t.parent_)
                if (t.gameObject.activeInHierarchy || t.gameObject.isAsset)
                    foreach (Component c in t.gameObject.components) if (!c.destroyed && c is T r) return r;
            return default;
        }
        public T[] GetComponentsInParent<T>(bool includeInactive = false)
        {
            var l = new List<T>();
            for (Transform t = tr; t != null; t = t.parent_)
                if (includeInactive || t.gameObject.activeInHierarchy)
                    foreach (Component c in t.gameObject.components) if (!c.destroyed && c is T r) l.Add(r);
            return l.ToArray();
        }

        List<T> Collect<T>(bool includeInactive, bool firstOnly)
        {
            var l = new List<T>();
            void Walk(GameObject g)
            {
                if (g.destroyed || (!includeInactive && !g.activeFlag)) return;
                foreach (Component c in g.components) if (!c.destroyed && c is T t) { l.Add(t); if (firstOnly) return; }
                foreach (Transform ch in g.tr.children) { Walk(ch.gameObject); if (firstOnly && l.Count > 0) return; }
            }
            if (includeInactive || activeInHierarchy || isAsset || !InScene) Walk(this);
            return l;
        }

        /// <summary>
        /// Only MonoBehaviour methods are called, and a message with no receiver passes silently,
        /// while Unity by default logs an error when no receiver exists.
        /// </summary>
        public void SendMessage(string methodName, object value = null)
        {
            foreach (Component c in components.ToArray())
            {
                if (!(c is MonoBehaviour)) continue;
                MethodInfo m = c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (m != null) Scene.Call(c, m, m.GetParameters().Length == 0 ? null : new[] { value });
            }
        }

        // Active scene objects by name, or by path "a/b/c" ("/a/b" = from a root).
        public static GameObject Find(string name)
        {
            if (string.IsNullOrEmpty(name)) return null;
            if (name.IndexOf('/') >= 0)
            {
                string p = name.TrimStart('/');
                int cut = p.IndexOf('/');
                string first = cut < 0 ? p : p.Substring(0, cut);
                foreach (GameObject r in Scene.roots)
                {
                    if (!r.activeInHierarchy || r.name != first) continue;
                    Transform t = cut < 0 ? r.transform : r.transform.FindStrict(p.Substring(cut + 1));
                    if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
                }
                if (name[0] == '/') return null;
            }
            foreach (GameObject g in Scene.AllSceneObjects())
                if (g.activeInHierarchy && (g.name == name || name.IndexOf('/') >= 0 && g.transform.Path().EndsWith("/" + name)))
                    return g;
            return null;
        }
        public static GameObject FindWithTag(string tag)
        {
            foreach (GameObject g in Scene.AllSceneObjects()) if (g.activeInHierarchy && g.tag == tag) return g;
            return null;
        }
        public static GameObject FindGameObjectWithTag(string tag) => FindWithTag(tag);

        internal void DestroyNow()
        {
            if (destroyed) return;
            if (activeInHierarchy) Scene.ChangeActivation(this, () => dying = true);
            foreach (Transform ch in tr.children.ToArray()) ch.gameObject.DestroyNow();
            foreach (Component c in components.ToArray()) if (c is MonoBehaviour mb) mb.Teardown();
            foreach (Component c in components) c.destroyed = true;
            if (tr.parent_ != null) tr.parent_.children.Remove(tr);
            else Scene.roots.Remove(this);
            destroyed = true;
        }
        internal bool dying;
    }
}
