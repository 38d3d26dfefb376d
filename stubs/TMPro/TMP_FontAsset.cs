// Stand-in for TextMesh Pro's font asset (its material) and its project settings (the default and fallback fonts); no
// glyphs.
using System.Collections.Generic;
using UnityEngine;

namespace TMPro
{
    public enum AtlasPopulationMode { Static, Dynamic, DynamicOS }

    public class TMP_FontAsset : ScriptableObject
    {
        [field: SerializeField] public AtlasPopulationMode atlasPopulationMode { get; set; }
        public Material material;
    }

    public class TMP_Settings : ScriptableObject
    {
        public static TMP_FontAsset defaultFontAsset { get; set; } = new TMP_FontAsset { name = "LiberationSans SDF" };
        public static List<TMP_FontAsset> fallbackFontAssets { get; set; } = new List<TMP_FontAsset>();
    }
}
