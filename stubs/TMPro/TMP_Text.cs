// Stand-in for TextMesh Pro's text components: the text, font and colour they show, as state only; nothing is drawn.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro
{
    public abstract class TMP_Text : Graphic
    {
        [field: SerializeField] public string text { get; set; } = "";
        [field: SerializeField] public TMP_FontAsset font { get; set; }
        [field: SerializeField] public Material fontSharedMaterial { get; set; }

        public void SetText(string sourceText) => text = sourceText;
    }

    public class TextMeshProUGUI : TMP_Text
    {
    }
}
