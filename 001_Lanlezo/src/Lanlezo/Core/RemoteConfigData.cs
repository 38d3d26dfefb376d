namespace Lanlezo.Core
{
    /// <summary>
    /// One remote config value, as a backend delivers it.
    /// </summary>
    public class RemoteConfigData
    {
        public string key;
        public string value;
    }
}
