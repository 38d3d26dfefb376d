// Stand-in for UnityEngine.Serialization's FormerlySerializedAs, and for UnityEngine.Rendering and UnityEngine.Audio,
// which the game's files name in a using but whose types they don't call.
namespace UnityEngine.Serialization
{
    [System.AttributeUsage(System.AttributeTargets.Field, AllowMultiple = true)]
    public sealed class FormerlySerializedAsAttribute : System.Attribute
    {
        public FormerlySerializedAsAttribute(string oldName) { }
    }
}

namespace UnityEngine.Rendering { }

namespace UnityEngine.Audio
{
    // A namespace needs a type to be named in a using; the game calls none of its types.
    internal static class AudioNamespace { }
}
