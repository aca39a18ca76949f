// Stand-in for UnityEngine.GameObject (Unity engine): components, activation, layer/tag, scene membership.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal static readonly List<GameObject> all = new List<GameObject>();
        internal readonly List<Component> components = new List<Component>();
        internal bool dontDestroy;
        internal int sceneIndex;
        bool active = true;
        Transform tr;

        public GameObject() : this("New Game Object") { }
        public GameObject(string name) : this(name, Type.EmptyTypes) { }
        public GameObject(string name, params Type[] components)
        {
            this.name = name;
            sceneIndex = SceneManagement.SceneManager.activeIndex;
            all.Add(this);
            bool rect = Array.Exists(components, t => typeof(RectTransform).IsAssignableFrom(t));
            tr = rect ? new RectTransform() : new Transform();
            Attach(tr);
            foreach (var t in components)
                if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }

        public Transform transform => tr;
        public GameObject gameObject => this;
        public int layer { get; set; }
        public string tag { get; set; } = "Untagged";
        public bool activeSelf => active;
        public bool activeInHierarchy => active && (tr.parent == null || tr.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value)
        {
            if (active == value || destroyed) return;
            active = value;
            EngineLoop.Refresh(this, true);
        }

        internal void Attach(Component c)
        {
            c.go = this;
            components.Add(c);
            EngineLoop.Register(c);
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
        public Component AddComponent(Type type)
        {
            var c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            EngineLoop.Refresh(this, false);
            return c;
        }

        public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
        public Component GetComponent(Type type)
        {
            foreach (var c in components)
                if (!c.destroyed && type.IsInstanceOfType(c)) return c;
            return null;
        }
        public T[] GetComponents<T>() => Collect<T>(false, true, false).ToArray();
        public void GetComponents<T>(List<T> results) { results.Clear(); results.AddRange(Collect<T>(false, true, false)); }
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => Collect<T>(true, includeInactive, false).ToArray();

        List<T> Collect<T>(bool children, bool includeInactive, bool firstOnly)
        {
            var list = new List<T>();
            if (includeInactive || activeInHierarchy)
                foreach (var c in components)
                    if (!c.destroyed && c is T t)
                    {
                        list.Add(t);
                        if (firstOnly) return list;
                    }
            if (children)
                foreach (var ch in tr.children)
                {
                    list.AddRange(ch.gameObject.Collect<T>(true, includeInactive, firstOnly));
                    if (firstOnly && list.Count > 0) return list;
                }
            return list;
        }

        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
        {
            foreach (var c in components.ToArray())
                if (!c.destroyed) EngineLoop.Send(c, methodName, value);
        }
        public void SendMessage(string methodName, SendMessageOptions options) => SendMessage(methodName, null, options);


        internal override void DestroyNow()
        {
            if (destroyed) return;
            // Disable, then destroy, the whole hierarchy (children first for OnDestroy).
            EngineLoop.Deactivate(this);
            DestroyTree();
            tr.SetParentRaw(null);
        }

        void DestroyTree()
        {
            foreach (var ch in tr.children.ToArray()) ch.gameObject.DestroyTree();
            foreach (var c in components.ToArray()) c.DestroyComponent();
            destroyed = true;
            all.Remove(this);
        }
    }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
}
