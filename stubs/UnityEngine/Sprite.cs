// Stand-in for UnityEngine.Sprite: an image asset, known by its name; nothing is drawn.
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
    }
}
