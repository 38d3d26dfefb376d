using UnityEngine;

namespace Lanlezo.Core
{
    /// <summary>
    /// The publisher's app settings asset: Adjust tokens per platform, the sandbox switch and AppLovin's test mode.
    /// </summary>
    public class Settings : ScriptableObject
    {
        public string Android;
        public string IOS;
        public bool Stage;
        public bool Applovin_Test_Mode;

        public static Settings LanlezoHorizontal() => Resources.Load<Settings>(nameof(LanlezoHorizontal));
    }
}
