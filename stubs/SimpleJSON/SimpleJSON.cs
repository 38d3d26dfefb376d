// Stand-in for SimpleJSON's JSONNode and JSON.Parse, handing on to System.Text.Json.
using System.Collections;
using System.Collections.Generic;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    public class JSONNode : IEnumerable<KeyValuePair<string, JSONNode>>
    {
        private readonly JsonNode _node;

        internal JSONNode(JsonNode node) => _node = node;

        public static JSONNode Parse(string json) => new JSONNode(JsonNode.Parse(json));

        public string Value => _node is JsonValue v && v.TryGetValue(out string s) ? s : _node?.ToJsonString();

        public IEnumerator<KeyValuePair<string, JSONNode>> GetEnumerator()
        {
            if (_node is JsonObject o)
                foreach (var pair in o) yield return new KeyValuePair<string, JSONNode>(pair.Key, new JSONNode(pair.Value));
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public static class JSON
    {
        public static JSONNode Parse(string json) => JSONNode.Parse(json);
    }
}
