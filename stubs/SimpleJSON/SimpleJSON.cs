// Stand-in for SimpleJSON's JSONNode, JSONClass and JSON.Parse, handing on to System.Text.Json.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    public class JSONNode : IEnumerable<KeyValuePair<string, JSONNode>>
    {
        private protected readonly JsonNode _node;

        internal JSONNode(JsonNode node) => _node = node;

        internal static JSONNode Wrap(JsonNode node) => node is JsonObject ? new JSONClass(node) : new JSONNode(node);

        public static JSONNode Parse(string json) => Wrap(JsonNode.Parse(json));

        public string Value => _node is JsonValue v && v.TryGetValue(out string s) ? s : _node?.ToJsonString();

        public bool IsNull => _node == null;

        public JSONClass AsObject => this as JSONClass;

        public int Count => _node is JsonArray a ? a.Count : _node is JsonObject o ? o.Count : 0;

        public JSONNode this[int index] => Wrap(_node is JsonArray a && index >= 0 && index < a.Count ? a[index] : null);

        public virtual JSONNode this[string key]
        {
            // A missing key gives a node wrapping nothing, which equals null, and assigning into
            // it fails. SimpleJSON instead gives a lazy creator that also equals null but builds
            // the member when assigned to.
            get => Wrap(_node is JsonObject o && o.TryGetPropertyValue(key, out JsonNode n) ? n : null);
            set => ((JsonObject)_node)[key] = value._node?.DeepClone();
        }

        public static implicit operator JSONNode(int value) => new JSONNode(JsonValue.Create(value));

        /// <summary>A node that IsNull equals null, as in SimpleJSON.</summary>
        public static bool operator ==(JSONNode a, object b) => IsNullNode(a) ? IsNullNode(b) : ReferenceEquals(a, b);

        public static bool operator !=(JSONNode a, object b) => !(a == b);

        private static bool IsNullNode(object o) => o is null || o is JSONNode { IsNull: true };

        public override bool Equals(object obj) => this == obj;

        public override int GetHashCode() => base.GetHashCode();

        public override string ToString() => _node?.ToJsonString() ?? "null";

        public IEnumerator<KeyValuePair<string, JSONNode>> GetEnumerator()
        {
            if (_node is JsonObject o)
                foreach (var pair in o) yield return new KeyValuePair<string, JSONNode>(pair.Key, Wrap(pair.Value));
        }

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public class JSONClass : JSONNode
    {
        internal JSONClass(JsonNode node) : base(node) { }

        /// <summary>The members whose values are whole numbers, by name; with skipOthers false any other value throws.</summary>
        public Dictionary<string, int> ToDictionary(bool skipOthers)
            => ((JsonObject)_node).Where(p => !skipOthers || (p.Value is JsonValue v && v.TryGetValue(out int _)))
                .ToDictionary(p => p.Key, p => p.Value.GetValue<int>());

        public string ToString(bool indented) => _node.ToJsonString(new JsonSerializerOptions { WriteIndented = indented });
    }

    public static class JSON
    {
        public static JSONNode Parse(string json) => JSONNode.Parse(json);
    }
}
