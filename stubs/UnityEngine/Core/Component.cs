// Stand-in for UnityEngine.Component/Behaviour/MonoBehaviour (Unity engine): attachment, enable state, coroutines.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject go;
        internal bool awoken, started, live, startQueued;

        public GameObject gameObject => go;
        public Transform transform => go?.transform;
        public override string name { get { return go != null ? go.name : base.name; } set { if (go != null) go.name = value; else base.name = value; } }
        public string tag { get { return go.tag; } set { go.tag = value; } }

        public T GetComponent<T>() => go.GetComponent<T>();
        public Component GetComponent(Type type) => go.GetComponent(type);
        public T[] GetComponents<T>() => go.GetComponents<T>();
        public void GetComponents<T>(List<T> results) => go.GetComponents(results);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => go.GetComponentsInChildren<T>(includeInactive);
        public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver) =>
            go.SendMessage(methodName, value, options);

        // Whether this component should currently receive OnEnable/Update.
        internal virtual bool ShouldBeLive => go.activeInHierarchy;

        internal override void DestroyNow()
        {
            if (destroyed) return;
            if (this is Transform) { go.DestroyNow(); return; }
            DestroyComponent();
        }

        internal void DestroyComponent()
        {
            if (destroyed) return;
            if (live) { live = false; EngineLoop.Call(this, "OnDisable"); }
            (this as MonoBehaviour)?.StopAllCoroutines();
            if (awoken) EngineLoop.Call(this, "OnDestroy");
            destroyed = true;
            go.components.Remove(this);
        }
    }

    public class Behaviour : Component
    {
        bool isEnabled = true;
        public bool enabled
        {
            get { return isEnabled; }
            set
            {
                if (isEnabled == value) return;
                isEnabled = value;
                if (go != null && !destroyed) EngineLoop.Refresh(this);
            }
        }
        public bool isActiveAndEnabled => isEnabled && go != null && go.activeInHierarchy;
        internal override bool ShouldBeLive => isEnabled && base.ShouldBeLive;
    }

    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null) return null;
            if (!gameObject.activeInHierarchy)
            {
                Debug.LogError($"Coroutine couldn't be started because the game object '{name}' is inactive!");
                return null;
            }
            var co = new Coroutine(this, routine);
            coroutines.Add(co);
            EngineLoop.coroutines.Add(co);
            co.Advance();
            return co;
        }

        public void StopCoroutine(Coroutine routine)
        {
            if (routine == null) return;
            routine.done = true;
            coroutines.Remove(routine);
        }
        public void StopCoroutine(IEnumerator routine)
        {
            foreach (var co in coroutines.ToArray())
                if (co.Root == routine) StopCoroutine(co);
        }
        public void StopAllCoroutines()
        {
            foreach (var co in coroutines) co.done = true;
            coroutines.Clear();
        }

    }
}
