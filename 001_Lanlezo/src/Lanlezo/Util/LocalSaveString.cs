using UnityEngine;

namespace Lanlezo.Util
{
    /// <summary>
    /// Strings saved on the device under a file name and a key.
    /// </summary>
    public class LocalSaveString
    {
        public static LocalSaveString Instance { get; } = new LocalSaveString();

        public bool TryGetString(string file, string key, out string value)
        {
            value = PlayerPrefs.GetString(file + "/" + key, null);
            return PlayerPrefs.HasKey(file + "/" + key);
        }

        public bool TrySetString(string file, string key, string value)
        {
            PlayerPrefs.SetString(file + "/" + key, value);
            return true;
        }
    }
}
