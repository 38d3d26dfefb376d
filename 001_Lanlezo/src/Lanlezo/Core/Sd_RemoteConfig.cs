using System.Collections.Generic;
using SimpleJSON;

namespace Lanlezo.Core
{
    /// <summary>
    /// The remote config the app reads, by key, updated from GameAnalytics' JSON or a backend's values; a key they
    /// have not delivered reads the static data's remote config row.
    /// </summary>
    public class Sd_RemoteConfig
    {
        public static Sd_RemoteConfig Instance { get; } = new Sd_RemoteConfig();

        private readonly Dictionary<string, string> _values = new Dictionary<string, string>();

        public string GetValue(string key)
            => _values.TryGetValue(key, out var value) ? value : Statics.DataBase.Get<Statics.RemoteConfig>(key)?.value;

        public void UpdateWithEditor(JSONNode node)
        {
            foreach (var pair in node)
                _values[pair.Key] = pair.Value.Value;
        }

        public void UpdateWithEditor(List<RemoteConfigData> datas)
        {
            foreach (var data in datas)
                _values[data.key] = data.value;
        }
    }
}
