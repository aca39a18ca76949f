// Stand-in for Unity's Instantiate (Unity engine): clones a hierarchy and copies serialized fields, remapping inner references.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Cloner
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, List<FieldInfo>> fieldCache = new Dictionary<Type, List<FieldInfo>>();

        public static Object Clone(Object original, Transform parent, bool worldStays, Vector3? pos, Quaternion? rot)
        {
            if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
            if (original is ScriptableObject || !(original is GameObject || original is Component))
            {
                var copy = (Object)Activator.CreateInstance(original.GetType(), true);
                CopyFields(original, copy, new Dictionary<Object, Object>(), 0);
                copy.name = original.name + "(Clone)";
                return copy;
            }
            var srcGo = original as GameObject ?? ((Component)original).gameObject;
            var map = new Dictionary<Object, Object>();
            EngineLoop.BeginDefer();
            GameObject root;
            try
            {
                root = CloneTree(srcGo, map);
                root.name = srcGo.name + "(Clone)";
                foreach (var kv in map)
                    if (kv.Key is Component c && !(c is Transform))
                    {
                        CopyFields(c, kv.Value, map, 0);
                        if (c is Behaviour b) ((Behaviour)kv.Value).enabled = b.enabled;
                    }
                if (parent == null || worldStays)
                {
                    root.transform.position = srcGo.transform.position;
                    root.transform.rotation = srcGo.transform.rotation;
                }
                if (parent != null) root.transform.SetParent(parent, worldStays);
                if (pos.HasValue) root.transform.position = pos.Value;
                if (rot.HasValue) root.transform.rotation = rot.Value;
            }
            finally { EngineLoop.EndDefer(); }
            return map[original];
        }

        static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map)
        {
            var types = src.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes;
            var go = new GameObject(src.name, types) { layer = src.layer, tag = src.tag };
            if (!src.activeSelf) go.SetActive(false);
            map[src] = go;
            map[src.transform] = go.transform;
            go.transform.CopyFrom(src.transform);
            foreach (var c in src.components)
            {
                if (c is Transform || c.destroyed) continue;
                var nc = (Component)Activator.CreateInstance(c.GetType(), true);
                go.Attach(nc);
                EngineLoop.Refresh(go, false);
                map[c] = nc;
            }
            foreach (var ch in src.transform.children)
                CloneTree(ch.gameObject, map).transform.SetParentRaw(go.transform);
            return go;
        }

        // Fields Unity would serialize; the engine's own stand-in types keep all their state (except delegates).
        static List<FieldInfo> Fields(Type type)
        {
            if (fieldCache.TryGetValue(type, out var list)) return list;
            list = new List<FieldInfo>();
            bool engine = type.Assembly == typeof(Object).Assembly;
            for (var t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component)
                 && t != typeof(Object) && t != typeof(ScriptableObject) && t != typeof(object); t = t.BaseType)
                foreach (var f in t.GetFields(Flags))
                {
                    if (f.IsInitOnly || f.IsLiteral || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
                    bool ser = engine || (f.IsPublic && !f.IsDefined(typeof(NonSerializedAttribute), false)) || f.IsDefined(typeof(SerializeField), false);
                    if (ser) list.Add(f);
                }
            return fieldCache[type] = list;
        }

        static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
        {
            foreach (var f in Fields(src.GetType()))
            {
                var v = f.GetValue(src);
                if (Copy(v, map, depth, out var nv)) f.SetValue(dst, nv);
            }
        }

        // Returns false for values Unity does not serialize (the clone keeps its initializer value).
        static bool Copy(object v, Dictionary<Object, Object> map, int depth, out object result)
        {
            result = v;
            if (v == null || v is string || v.GetType().IsValueType) return true;
            if (v is Object o) { result = map.TryGetValue(o, out var m) ? m : o; return true; }
            if (depth > 10) return false;
            var type = v.GetType();
            if (v is Array arr)
            {
                var na = Array.CreateInstance(type.GetElementType(), arr.Length);
                for (int i = 0; i < arr.Length; i++) if (Copy(arr.GetValue(i), map, depth + 1, out var e)) na.SetValue(e, i);
                result = na;
                return true;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                var nl = (IList)Activator.CreateInstance(type);
                foreach (var item in (IList)v) if (Copy(item, map, depth + 1, out var e)) nl.Add(e);
                result = nl;
                return true;
            }
            if (type.IsDefined(typeof(SerializableAttribute), false) && !(v is Delegate) && type.Assembly != typeof(object).Assembly
                && type.GetConstructor(Flags & ~BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null) != null)
            {
                var n = Activator.CreateInstance(type, true);
                CopyFields(v, n, map, depth + 1);
                result = n;
                return true;
            }
            return false;
        }
    }
}
