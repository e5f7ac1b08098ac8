// Stand-in for SimpleJSON (Bunny83): JSON.Parse and a read-only JSONNode over System.Text.Json (src only imports the namespace).
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    public class JSONNode : IEnumerable<JSONNode>
    {
        private readonly JsonNode node;
        internal JSONNode(JsonNode node) { this.node = node; }

        public JSONNode this[string key] => new JSONNode((node as JsonObject)?[key]);
        public JSONNode this[int index] => new JSONNode(node is JsonArray a && index >= 0 && index < a.Count ? a[index] : null);
        public int Count => node is JsonArray a ? a.Count : node is JsonObject o ? o.Count : 0;
        public string Value => node is JsonValue v ? (v.TryGetValue(out string s) ? s : v.ToJsonString()) : node?.ToJsonString() ?? "";
        public double AsDouble => double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out var d) ? d : 0;
        public float AsFloat => (float)AsDouble;
        public int AsInt => (int)AsDouble;
        public bool AsBool => bool.TryParse(Value, out var b) ? b : AsDouble != 0;
        public IEnumerator<JSONNode> GetEnumerator() =>
            (node is JsonArray a ? a.Select(n => new JSONNode(n)) : node is JsonObject o ? o.Select(p => new JSONNode(p.Value)) : Enumerable.Empty<JSONNode>()).GetEnumerator();
        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
        public static implicit operator string(JSONNode n) => n?.Value;
        public override string ToString() => node?.ToJsonString() ?? "null";
    }

    public static class JSON
    {
        public static JSONNode Parse(string json) => new JSONNode(JsonNode.Parse(json));
    }
}
