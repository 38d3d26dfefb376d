// Stand-in for Obvious.Soap's SoapUtils save store: each key is a JSON file (public fields, as Unity serializes them)
// in the save folder; safe to call from a background thread.
using System.IO;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Serialization.Metadata;
using UnityEngine;

namespace Obvious.Soap
{
    public static class SoapUtils
    {
        private static readonly object _lock = new object();

        private static readonly JsonSerializerOptions _json = new JsonSerializerOptions
        {
            IncludeFields = true,
            TypeInfoResolver = new DefaultJsonTypeInfoResolver { Modifiers = { FieldsOnly } }
        };

        public static string SaveFolderPath => Application.persistentDataPath;

        /// <summary>Reads the data saved under key; when there is none, saves defaultData and returns it.</summary>
        public static T GetOrCreateSaveData<T>(string key, T defaultData)
        {
            lock (_lock)
            {
                string path = FilePath(key);
                if (File.Exists(path))
                    return FromJson<T>(File.ReadAllText(path));
                SetSaveData(key, defaultData);
                return defaultData;
            }
        }

        public static void SetSaveData<T>(string key, T data)
        {
            lock (_lock)
                File.WriteAllText(FilePath(key), ToJson(data));
        }

        internal static string ToJson<T>(T data) => JsonSerializer.Serialize(data, _json);

        internal static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, _json);

        private static string FilePath(string key) => Path.Combine(SaveFolderPath, key + ".json");

        private static void FieldsOnly(JsonTypeInfo info)
        {
            if (info.Kind != JsonTypeInfoKind.Object)
                return;
            for (int i = info.Properties.Count - 1; i >= 0; i--)
                if (info.Properties[i].AttributeProvider is PropertyInfo)
                    info.Properties.RemoveAt(i);
        }
    }
}
