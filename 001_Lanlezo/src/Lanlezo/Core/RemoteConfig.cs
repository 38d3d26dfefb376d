using System.Collections.Generic;

namespace Lanlezo.Core
{
    /// <summary>
    /// The remote config values the backend has delivered so far.
    /// </summary>
    public class RemoteConfig
    {
        public static RemoteConfig Instance { get; } = new RemoteConfig();

        private readonly List<RemoteConfigData> _data = new List<RemoteConfigData>();

        public List<RemoteConfigData> GetData() => _data;
    }
}
