using UnityEngine;

/// <summary>
/// The static data shipped with the app: JSON text files under Resources.
/// </summary>
public static class ResourcesManager
{
    public const string STATICS_FOLDER = "Statics";

    /// <summary>
    /// The JSON at Resources/path; a node that IsNull when there is no such file.
    /// </summary>
    public static SimpleJSON.JSONNode GetStaticJson(string path)
    {
        var asset = Resources.Load<TextAsset>(path);
        return SimpleJSON.JSONNode.Parse(asset == null ? "null" : asset.text);
    }
}
