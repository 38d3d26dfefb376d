// Stand-in for UnityEngine.UI's layout groups and UnityEngine.RectOffset: their settings only; nothing is laid out.
namespace UnityEngine
{
    [System.Serializable]
    public class RectOffset
    {
        public int left;
    }
}

namespace UnityEngine.UI
{
    public abstract class LayoutGroup : MonoBehaviour
    {
        [field: SerializeField] public RectOffset padding { get; set; } = new RectOffset();
    }

    public class VerticalLayoutGroup : LayoutGroup
    {
        [field: SerializeField] public float spacing { get; set; }
    }

    public class GridLayoutGroup : LayoutGroup
    {
    }
}
