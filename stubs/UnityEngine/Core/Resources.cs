// Stand-in for UnityEngine.Resources, ScriptableObject and TextAsset (Unity engine): JSON data assets from src/Resources.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        public static ScriptableObject CreateInstance(Type type)
        {
            var so = (ScriptableObject)Activator.CreateInstance(type, true);
            EngineLoop.Call(so, "Awake");
            EngineLoop.Call(so, "OnEnable");
            return so;
        }
    }

    public class TextAsset : Object
    {
        readonly string content;
        public TextAsset() : this("") { }
        public TextAsset(string text) { content = text; }
        public string text => content;
        public byte[] bytes => System.Text.Encoding.UTF8.GetBytes(content);
        public override string ToString() => content;
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();
        static readonly Dictionary<string, Object> added = new Dictionary<string, Object>();
        static string Root => Path.Combine(AppContext.BaseDirectory, "Resources");

        // Stand-in only API: the host registers prefabs it builds.
        public static void Add(string path, Object asset) { added[path] = asset; }

        internal static void ResetCache() { cache.Clear(); added.Clear(); }

        public static T Load<T>(string path) where T : Object => Load(path, typeof(T)) as T;
        public static Object Load(string path) => Load(path, typeof(Object));
        public static Object Load(string path, Type type)
        {
            if (added.TryGetValue(path, out var a) && a)
                return type.IsInstanceOfType(a) ? a : (a as GameObject)?.GetComponent(type);
            if (cache.TryGetValue(path, out var c) && c && type.IsInstanceOfType(c)) return c;
            var asset = LoadFile(path, type);
            if (asset != null) cache[path] = asset;
            return asset;
        }


        public static void UnloadAsset(Object asset)
        {
            foreach (var kv in new List<KeyValuePair<string, Object>>(cache))
                if (ReferenceEquals(kv.Value, asset)) cache.Remove(kv.Key);
        }

        static bool IsSpriteLike(Type t) => typeof(Sprite).IsAssignableFrom(t) || typeof(Texture).IsAssignableFrom(t);

        static Object LoadFile(string path, Type type)
        {
            string baseName = Path.Combine(Root, path);
            if (IsSpriteLike(type))
            {
                // Blank placeholder named after the path.
                var p = (Object)Activator.CreateInstance(type.IsAbstract ? typeof(Sprite) : type, true);
                p.name = Path.GetFileName(path);
                return p;
            }
            if (File.Exists(baseName + ".json") && !typeof(TextAsset).IsAssignableFrom(type))
            {
                var t = type == typeof(Object) ? typeof(ScriptableObject) : type;
                if (t.IsAbstract || typeof(GameObject).IsAssignableFrom(t) || typeof(Component).IsAssignableFrom(t)) return null;
                var obj = typeof(ScriptableObject).IsAssignableFrom(t) ? ScriptableObject.CreateInstance(t) : (Object)Activator.CreateInstance(t, true);
                obj.name = Path.GetFileName(path);
                using (var doc = JsonDocument.Parse(File.ReadAllText(baseName + ".json"), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true }))
                    Fill(obj, doc.RootElement);
                return obj;
            }
            foreach (var ext in new[] { ".txt", ".csv", ".json", ".bytes" })
                if (File.Exists(baseName + ext) && type.IsAssignableFrom(typeof(TextAsset)))
                    return new TextAsset(File.ReadAllText(baseName + ext)) { name = Path.GetFileName(path) };
            return null;
        }

        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        static void Fill(object target, JsonElement json)
        {
            foreach (var prop in json.EnumerateObject())
            {
                var f = FindField(target.GetType(), prop.Name);
                if (f != null) f.SetValue(target, Convert(prop.Value, f.FieldType));
            }
        }

        static FieldInfo FindField(Type type, string name)
        {
            for (var t = type; t != null; t = t.BaseType)
            {
                var f = t.GetField(name, Flags | BindingFlags.DeclaredOnly);
                if (f != null && !f.IsStatic && !f.IsLiteral) return f;
            }
            return null;
        }

        static object Convert(JsonElement e, Type t)
        {
            if (e.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(string)) return e.ValueKind == JsonValueKind.String ? e.GetString() : e.GetRawText();
            if (t == typeof(bool)) return e.ValueKind == JsonValueKind.True || (e.ValueKind == JsonValueKind.Number && e.GetDouble() != 0);
            if (t.IsEnum)
                return e.ValueKind == JsonValueKind.String ? Enum.Parse(t, e.GetString().Replace('|', ','), true) : Enum.ToObject(t, e.GetInt64());
            if (t.IsPrimitive || t == typeof(decimal))
                return System.Convert.ChangeType(e.ValueKind == JsonValueKind.String ? double.Parse(e.GetString(), System.Globalization.CultureInfo.InvariantCulture) : e.GetDouble(), t);
            if (typeof(Object).IsAssignableFrom(t)) return e.ValueKind == JsonValueKind.String ? Load(e.GetString(), t) : null;
            if (t.IsArray)
            {
                var et = t.GetElementType();
                var arr = Array.CreateInstance(et, e.GetArrayLength());
                int i = 0;
                foreach (var item in e.EnumerateArray()) arr.SetValue(Convert(item, et), i++);
                return arr;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (var item in e.EnumerateArray()) list.Add(Convert(item, t.GetGenericArguments()[0]));
                return list;
            }
            // Structs (Vector2/3, Color, Rect...) and [Serializable] classes: fields by name.
            object obj = Activator.CreateInstance(t, true);
            if (t == typeof(Color)) obj = new Color(0, 0, 0, 1);
            if (e.ValueKind == JsonValueKind.Object) Fill(obj, e);
            return obj;
        }
    }
}
