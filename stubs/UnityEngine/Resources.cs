// Stand-in for UnityEngine.Resources: a ScriptableObject asset is <game dir>/Resources/<path>.json, read into a new
// instance by serialized field name (a "$type" property may give its class's full name; LoadAll needs it), or loaded as
// a TextAsset, its text; other assets (prefabs, clips, sprites) are what the host registered under a path (stand-in API: Resources.Register).
// A loaded asset is the same object on every load until the program restarts.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Resources
    {
        private static readonly Dictionary<string, Object> Registered = new Dictionary<string, Object>();
        private static readonly Dictionary<string, Object> Loaded = new Dictionary<string, Object>();

        private static string Root => Path.Combine(ProjectFiles.GameDir, "Resources");

        /// <summary>Stand-in API: the asset Resources.Load returns for this path, as a Resources folder would hold it.</summary>
        public static void Register(string path, Object asset) => Registered[path.Trim('/')] = asset;

        public static T Load<T>(string path) where T : Object => (T)Load(path, typeof(T));

        public static Object Load(string path) => Load(path, typeof(Object));

        public static Object Load(string path, Type type)
        {
            path = path.Trim('/');
            if (Registered.TryGetValue(path, out Object asset) && asset)
            {
                if (asset is GameObject go && typeof(Component).IsAssignableFrom(type)) return go.GetComponent(type);
                return type.IsInstanceOfType(asset) ? asset : null;
            }
            if (Loaded.TryGetValue(path, out asset)) return type.IsInstanceOfType(asset) ? asset : null;
            string file = Path.Combine(Root, path + ".json");
            if (!File.Exists(file)) return null;
            if (type == typeof(TextAsset)) return Loaded[path] = new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) };
            using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file));
            Type asType = TypeOf(doc.RootElement) ?? type;
            if (!typeof(ScriptableObject).IsAssignableFrom(asType) || asType.IsAbstract || !type.IsAssignableFrom(asType)) return null;
            var so = (ScriptableObject)Activator.CreateInstance(asType, true);
            so.name = Path.GetFileName(path);
            Loaded[path] = so;
            Fill(so, doc.RootElement);
            ScriptableObject.ScriptableMessages(so, "Awake");
            ScriptableObject.ScriptableMessages(so, "OnEnable");
            return so;
        }

        /// <summary>The registered assets and the JSON assets whose "$type" is a T, in the folder and below it.</summary>
        public static T[] LoadAll<T>(string path) where T : Object
        {
            path = path.Trim('/');
            var found = Registered.Where(p => (path == "" || p.Key.StartsWith(path + "/")) && p.Value is T && p.Value)
                .Select(p => (T)p.Value).ToList();
            string dir = Path.Combine(Root, path);
            if (Directory.Exists(dir))
                foreach (string file in Directory.GetFiles(dir, "*.json", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal))
                {
                    string rel = Path.GetRelativePath(Root, file).Replace('\\', '/');
                    using JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file));
                    Type t = TypeOf(doc.RootElement);
                    if (t != null && typeof(T).IsAssignableFrom(t) && Load(rel.Substring(0, rel.Length - 5), t) is T asset) found.Add(asset);
                }
            return found.ToArray();
        }

        internal static void Reset() => Loaded.Clear();

        private static Type TypeOf(JsonElement e)
        {
            if (e.ValueKind != JsonValueKind.Object || !e.TryGetProperty("$type", out JsonElement name)) return null;
            return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name.GetString())).FirstOrDefault(t => t != null);
        }

        private static void Fill(object target, JsonElement e)
        {
            foreach (JsonProperty p in e.EnumerateObject())
            {
                FieldInfo f = Object.Fields(target.GetType()).FirstOrDefault(x => x.Name == p.Name && Object.IsSerialized(x));
                if (f != null) f.SetValue(target, Read(p.Value, f.FieldType));
            }
        }

        /// <summary>A JSON value as the field's type: primitives, strings, enums (name or number), arrays, lists, nested
        /// serializable classes and structs (Vector2/3, Color: by field name), and assets by their Resources path.</summary>
        private static object Read(JsonElement e, Type t)
        {
            if (e.ValueKind == JsonValueKind.Null) return t.IsValueType ? Activator.CreateInstance(t) : null;
            if (t == typeof(string)) return e.ToString();
            if (t == typeof(bool)) return e.GetBoolean();
            if (t.IsEnum) return e.ValueKind == JsonValueKind.String ? Enum.Parse(t, e.GetString()) : Enum.ToObject(t, e.GetInt64());
            if (t.IsPrimitive)
                return Convert.ChangeType(t == typeof(float) || t == typeof(double) ? e.GetDouble() : e.GetDecimal(), t, CultureInfo.InvariantCulture);
            if (typeof(Object).IsAssignableFrom(t)) return Load(e.GetString(), t);
            if (t.IsArray)
            {
                var items = e.EnumerateArray().Select(x => Read(x, t.GetElementType())).ToList();
                var array = Array.CreateInstance(t.GetElementType(), items.Count);
                for (int i = 0; i < items.Count; i++) array.SetValue(items[i], i);
                return array;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                var list = (IList)Activator.CreateInstance(t);
                foreach (JsonElement x in e.EnumerateArray()) list.Add(Read(x, t.GetGenericArguments()[0]));
                return list;
            }
            object value = Activator.CreateInstance(t, true);
            Fill(value, e);
            return value;
        }
    }
}
