// Stand-in for UnityEngine.TextAsset: a text file's contents, as Resources.Load<TextAsset> reads it.
namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(string text) => this.text = text;

        public string text { get; }
    }
}
