// Stand-in for UnityEngine.LayerMask and the tag list: names read from 001_Lanlezo/ProjectSettings/TagManager.json.
using System;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
    public struct LayerMask
    {
        public int value { get; set; }

        public static implicit operator int(LayerMask mask) => mask.value;
        public static implicit operator LayerMask(int value) => new LayerMask { value = value };

        /// <summary>
        /// When neither the game folder nor TagManager.json can be found, this throws on its first
        /// call, unlike Unity, which does not throw and gives -1 for an unknown name.
        /// </summary>
        public static int NameToLayer(string layerName) => Array.IndexOf(ProjectFiles.Settings.layers, layerName);

        public static int GetMask(params string[] layerNames)
            => layerNames.Select(NameToLayer).Where(l => l >= 0).Aggregate(0, (mask, l) => mask | (1 << l));
    }

    internal static class Tags
    {
        private static readonly string[] BuiltIn = { "Untagged", "Respawn", "Finish", "EditorOnly", "MainCamera", "Player", "GameController" };

        public static bool IsDefined(string tag) => BuiltIn.Contains(tag) || ProjectFiles.Settings.tags.Contains(tag);
    }

    /// <summary>Finds the game's folder (001_Lanlezo) above the working or the program's folder, or where the
    /// environment variable PROGRAM_GAME_DIR points, and reads the project settings there.</summary>
    internal static class ProjectFiles
    {
        internal class TagManager
        {
            public string[] tags { get; set; } = new string[0];
            public string[] layers { get; set; } = new string[32];
        }

        private static string _gameDir;
        private static TagManager _settings;

        public static string GameDir => _gameDir ??= Find();

        public static TagManager Settings => _settings ??= JsonSerializer.Deserialize<TagManager>(
            File.ReadAllText(Path.Combine(GameDir, "ProjectSettings", "TagManager.json")));

        private static string Find()
        {
            string env = Environment.GetEnvironmentVariable("PROGRAM_GAME_DIR");
            if (!string.IsNullOrEmpty(env)) return env;
            foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
                for (DirectoryInfo d = new DirectoryInfo(start); d != null; d = d.Parent)
                    if (Directory.Exists(Path.Combine(d.FullName, "001_Lanlezo", "ProjectSettings")))
                        return Path.Combine(d.FullName, "001_Lanlezo");
            throw new DirectoryNotFoundException("001_Lanlezo/ProjectSettings not found");
        }
    }
}
