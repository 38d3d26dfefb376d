// Stand-in for UnityEngine.UI's Graphic, Image and Text: what they show, as state only; nothing is drawn.
namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : MonoBehaviour
    {
        [field: SerializeField] public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);

        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Image : Graphic
    {
        [SerializeField] private float _fillAmount = 1f;

        [field: SerializeField] public Sprite sprite { get; set; }

        /// <summary>Kept within 0..1, as Unity's Image keeps it.</summary>
        public float fillAmount { get => _fillAmount; set => _fillAmount = Mathf.Clamp(value, 0f, 1f); }
    }

    public class Text : Graphic
    {
        [field: SerializeField] public string text { get; set; } = "";
    }
}
