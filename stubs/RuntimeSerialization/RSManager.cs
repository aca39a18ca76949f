// Stand-in for Runtime Serialization (VoxelBusters, Unity asset): saves objects' serializable fields as JSON under a key, in a file or PlayerPrefs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Text.RegularExpressions;
using UnityEngine;

namespace VoxelBusters.RuntimeSerialization
{
    public enum eSaveTarget
    {
        PLAYER_PREFS,
        FILE_SYSTEM
    }

    // Which fields of a class are saved: [RuntimeSerializeField] ones always, public/non-public ones as the flags say.
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct)]
    public class RuntimeSerializableAttribute : Attribute
    {
        public RuntimeSerializableAttribute(Type objectType = null, bool serializeAllPublicVariables = true, bool serializeAllNonPublicVariables = false)
        {
            this.SerializeAllPublicVariables = serializeAllPublicVariables;
            this.SerializeAllNonPublicVariables = serializeAllNonPublicVariables;
        }

        public bool SerializeAllPublicVariables { get; private set; }
        public bool SerializeAllNonPublicVariables { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RuntimeSerializeFieldAttribute : Attribute
    {
    }

    public static class RSManager
    {
        // PlayerPrefs has no key listing, so the keys saved there are listed under this one.
        const string PrefsIndex = "RSManager.Keys";
        const string PrefsPrefix = "RS.";

        static string Dir
        {
            get { return Path.Combine(Application.persistentDataPath, "rs"); }
        }

        static string FilePath(string key)
        {
            return Path.Combine(Dir, Uri.EscapeDataString(key) + ".json");
        }

        static List<string> PrefsKeys()
        {
            string all = PlayerPrefs.GetString(PrefsIndex, string.Empty);
            return all.Split('\n', StringSplitOptions.RemoveEmptyEntries).ToList();
        }

        static void SetPrefsKeys(List<string> keys)
        {
            PlayerPrefs.SetString(PrefsIndex, string.Join("\n", keys));
        }

        public static void Serialize<T>(T obj, string key, eSaveTarget target = eSaveTarget.PLAYER_PREFS)
        {
            Remove(key);
            string json = obj == null ? "null" : ToNode(obj, obj.GetType()).ToJsonString();
            if (target == eSaveTarget.FILE_SYSTEM)
            {
                Directory.CreateDirectory(Dir);
                File.WriteAllText(FilePath(key), json);
            }
            else
            {
                PlayerPrefs.SetString(PrefsPrefix + key, json);
                var keys = PrefsKeys();
                keys.Add(key);
                SetPrefsKeys(keys);
            }
        }

        // A new object filled from the data saved under the key; default when there is none.
        public static T Deserialize<T>(string key)
        {
            string json = Read(key);
            return json == null ? default(T) : (T)FromNode(JsonNode.Parse(json), typeof(T), null);
        }

        public static void Save()
        {
            PlayerPrefs.Save();
        }

        public static void Remove(string key)
        {
            if (File.Exists(FilePath(key)))
            {
                File.Delete(FilePath(key));
            }
            var keys = PrefsKeys();
            if (keys.Remove(key))
            {
                PlayerPrefs.DeleteKey(PrefsPrefix + key);
                SetPrefsKeys(keys);
            }
        }

        // Removes every key matching the pattern; '*' matches any run of characters.
        public static void RemoveAllWithoutChecking(string pattern)
        {
            var re = new Regex("^" + Regex.Escape(pattern).Replace("\\*", ".*") + "$");
            var keys = PrefsKeys();
            if (Directory.Exists(Dir))
            {
                keys.AddRange(Directory.GetFiles(Dir, "*.json").Select(f => Uri.UnescapeDataString(Path.GetFileNameWithoutExtension(f))));
            }
            foreach (var key in keys.Where(k => re.IsMatch(k)).Distinct().ToList())
            {
                Remove(key);
            }
        }

        static string Read(string key)
        {
            if (File.Exists(FilePath(key)))
            {
                return File.ReadAllText(FilePath(key));
            }
            return PrefsKeys().Contains(key) ? PlayerPrefs.GetString(PrefsPrefix + key, null) : null;
        }

        static bool IsPlain(Type t)
        {
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal);
        }

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            var attr = type.GetCustomAttribute<RuntimeSerializableAttribute>(true);
            bool pub = attr == null || attr.SerializeAllPublicVariables;
            bool nonPub = attr != null && attr.SerializeAllNonPublicVariables;
            // Stops at the engine's own base classes (Object, ScriptableObject, MonoBehaviour...).
            for (var t = type; t != null && t != typeof(object) && !(t.Assembly == typeof(RSManager).Assembly && typeof(UnityEngine.Object).IsAssignableFrom(t)); t = t.BaseType)
            {
                foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsDefined(typeof(NonSerializedAttribute)) || typeof(Delegate).IsAssignableFrom(f.FieldType)
                        || typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType))
                    {
                        continue;
                    }
                    if (f.IsDefined(typeof(RuntimeSerializeFieldAttribute)) || (f.IsPublic ? pub : nonPub))
                    {
                        yield return f;
                    }
                }
            }
        }

        static JsonNode ToNode(object value, Type type)
        {
            if (value == null)
            {
                return null;
            }
            if (IsPlain(type))
            {
                return JsonSerializer.SerializeToNode(value, type);
            }
            if (value is IList list)
            {
                var arr = new JsonArray();
                var elem = ElementType(type);
                foreach (var item in list)
                {
                    arr.Add(ToNode(item, item == null ? elem : item.GetType()));
                }
                return arr;
            }
            var obj = new JsonObject();
            foreach (var f in Fields(value.GetType()))
            {
                obj[f.Name] = ToNode(f.GetValue(value), f.FieldType);
            }
            return obj;
        }

        static Type ElementType(Type listType)
        {
            return listType.IsArray ? listType.GetElementType() : listType.GetGenericArguments()[0];
        }

        static object FromNode(JsonNode node, Type type, object existing)
        {
            if (node == null)
            {
                return null;
            }
            if (IsPlain(type))
            {
                return node.Deserialize(type);
            }
            if (node is JsonArray arr)
            {
                var elem = ElementType(type);
                var old = existing as IList;
                if (type.IsArray)
                {
                    var a = old != null && old.Count == arr.Count ? (Array)old : Array.CreateInstance(elem, arr.Count);
                    for (int i = 0; i < arr.Count; i++)
                    {
                        a.SetValue(FromNode(arr[i], elem, a.GetValue(i)), i);
                    }
                    return a;
                }
                var l = (IList)Activator.CreateInstance(type);
                for (int i = 0; i < arr.Count; i++)
                {
                    l.Add(FromNode(arr[i], elem, old != null && i < old.Count ? old[i] : null));
                }
                return l;
            }
            object target = existing;
            if (target == null)
            {
                target = typeof(ScriptableObject).IsAssignableFrom(type) ? ScriptableObject.CreateInstance(type) : Activator.CreateInstance(type, true);
            }
            var obj = (JsonObject)node;
            foreach (var f in Fields(target.GetType()))
            {
                if (obj.TryGetPropertyValue(f.Name, out var child))
                {
                    f.SetValue(target, FromNode(child, f.FieldType, f.GetValue(target)));
                }
            }
            return target;
        }
    }
}
