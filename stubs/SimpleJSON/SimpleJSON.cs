// Stand-in for SimpleJSON, the JSON reader, built on System.Text.Json: JSON.Parse and JSONNode with
// indexers, Value and Count.
using System.Text.Json;

namespace SimpleJSON
{
    public static class JSON
    {
        /// <summary>Parses a JSON text; throws on text that is not JSON.</summary>
        public static JSONNode Parse(string aJSON)
        {
            using (var document = JsonDocument.Parse(aJSON))
                return new JSONNode(document.RootElement.Clone());
        }
    }

    /// <summary>A JSON value, or the empty node that a missing index or key gives.</summary>
    public class JSONNode
    {
        static readonly JSONNode Missing = new JSONNode(null);
        readonly JsonElement? element;

        internal JSONNode(JsonElement? element) { this.element = element; }

        /// <summary>The element at the index of an array; the empty node if there is none.</summary>
        public JSONNode this[int aIndex]
        {
            get
            {
                if (element == null || element.Value.ValueKind != JsonValueKind.Array) return Missing;
                if (aIndex < 0 || aIndex >= element.Value.GetArrayLength()) return Missing;
                return new JSONNode(element.Value[aIndex]);
            }
        }

        /// <summary>The member of an object; the empty node if there is none.</summary>
        public JSONNode this[string aKey]
        {
            get
            {
                JsonElement member;
                if (element == null || element.Value.ValueKind != JsonValueKind.Object) return Missing;
                return element.Value.TryGetProperty(aKey, out member) ? new JSONNode(member) : Missing;
            }
        }

        /// <summary>A string's content, the text of a number, true, false or null; "" for an array, an object or a missing node.</summary>
        public string Value
        {
            get
            {
                if (element == null) return "";
                switch (element.Value.ValueKind)
                {
                    case JsonValueKind.String: return element.Value.GetString();
                    case JsonValueKind.Array:
                    case JsonValueKind.Object: return "";
                    default: return element.Value.GetRawText();
                }
            }
        }

        /// <summary>The number of elements of an array or members of an object; 0 otherwise.</summary>
        public int Count
        {
            get
            {
                if (element == null) return 0;
                if (element.Value.ValueKind == JsonValueKind.Array) return element.Value.GetArrayLength();
                if (element.Value.ValueKind == JsonValueKind.Object)
                {
                    int count = 0;
                    foreach (var member in element.Value.EnumerateObject()) count++;
                    return count;
                }
                return 0;
            }
        }

        /// <summary>The node as JSON text; "" for a missing node.</summary>
        public override string ToString() { return element == null ? "" : element.Value.GetRawText(); }
    }
}
