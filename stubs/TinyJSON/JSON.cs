// Stand-in for TinyJSON (JSON.Decode and the Variant types its callers read), over System.Text.Json.
using System.Collections.Generic;
using System.Text.Json;

namespace TinyJSON
{
    public abstract class Variant { }

    public sealed class ProxyString : Variant
    {
        private readonly string _value;
        public ProxyString(string value) => _value = value;
        public override string ToString() => _value;
    }

    public sealed class ProxyNumber : Variant
    {
        private readonly double _value;
        public ProxyNumber(double value) => _value = value;
        public override string ToString() => _value.ToString(System.Globalization.CultureInfo.InvariantCulture);
    }

    public sealed class ProxyObject : Variant
    {
        private readonly Dictionary<string, Variant> _items = new Dictionary<string, Variant>();
        public Variant this[string key] { get => _items.TryGetValue(key, out Variant v) ? v : null; set => _items[key] = value; }
    }

    public static class JSON
    {
        public static Variant Decode(string json)
        {
            using JsonDocument doc = JsonDocument.Parse(json);
            return From(doc.RootElement);
        }

        private static Variant From(JsonElement e)
        {
            switch (e.ValueKind)
            {
                case JsonValueKind.Object:
                    var obj = new ProxyObject();
                    foreach (JsonProperty p in e.EnumerateObject()) obj[p.Name] = From(p.Value);
                    return obj;
                case JsonValueKind.String: return new ProxyString(e.GetString());
                case JsonValueKind.Number: return new ProxyNumber(e.GetDouble());
                // Arrays and booleans give null in this stub, unlike TinyJSON, which returns
                // ProxyArray and ProxyBoolean variants.
                default: return null;
            }
        }
    }
}
