// Stand-in for the SmartFoxServer 2X client API (Sfs2X): ISFSObject/SFSObject with typed storage
// (int, bool, utf string, int array, utf string array), and SFSWire, the JSON encoding of typed
// values shared with the server stand-in (stubs/SmartFoxServer).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.Json.Nodes;

namespace Sfs2X.Entities.Data
{
    /// <summary>
    /// The stub's interface holds only these five value types. The library's ISFSObject also stores
    /// types such as long, double, byte arrays and nested objects (PutSFSObject/GetSFSObject), and
    /// none of them exist here.
    /// </summary>
    public interface ISFSObject
    {
        bool ContainsKey(string key);

        void PutInt(string key, int val);
        void PutBool(string key, bool val);
        void PutUtfString(string key, string val);
        void PutIntArray(string key, int[] val);
        void PutUtfStringArray(string key, string[] val);

        int GetInt(string key);
        bool GetBool(string key);
        string GetUtfString(string key);
        int[] GetIntArray(string key);
        string[] GetUtfStringArray(string key);
    }

    /// <summary>
    /// Typed key/value storage. A Get on a missing key gives the type's default (0, false, null);
    /// a Get of another type than the one put throws InvalidCastException.
    /// </summary>
    public class SFSObject : ISFSObject
    {
        private readonly Dictionary<string, object> _data = new Dictionary<string, object>();

        public bool ContainsKey(string key) { return _data.ContainsKey(key); }

        public void PutInt(string key, int val) { _data[key] = val; }
        public void PutBool(string key, bool val) { _data[key] = val; }
        public void PutUtfString(string key, string val) { _data[key] = val; }
        public void PutIntArray(string key, int[] val) { _data[key] = val; }
        public void PutUtfStringArray(string key, string[] val) { _data[key] = val; }

        public int GetInt(string key) { return Get<int>(key); }
        public bool GetBool(string key) { return Get<bool>(key); }
        public string GetUtfString(string key) { return Get<string>(key); }
        public int[] GetIntArray(string key) { return Get<int[]>(key); }
        public string[] GetUtfStringArray(string key) { return Get<string[]>(key); }

        private T Get<T>(string key)
        {
            object v;
            if (!_data.TryGetValue(key, out v) || v == null)
                return default(T);
            return (T)v;
        }

        internal JsonObject ToJson()
        {
            return SFSWire.EncodeMap(_data);
        }

        internal static SFSObject FromJson(JsonNode node)
        {
            SFSObject obj = new SFSObject();
            foreach (KeyValuePair<string, object> kv in SFSWire.DecodeMap(node))
                obj._data[kv.Key] = kv.Value;
            return obj;
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder("{");
            foreach (KeyValuePair<string, object> kv in _data)
            {
                if (sb.Length > 1)
                    sb.Append(", ");
                string text = kv.Value is int[] ? string.Join(",", (int[])kv.Value)
                    : kv.Value is string[] ? string.Join(",", (string[])kv.Value)
                    : kv.Value + string.Empty;
                sb.Append(kv.Key).Append('=').Append(kv.Value is Array ? "[" + text + "]" : text);
            }
            return sb.Append('}').ToString();
        }
    }

    /// <summary>
    /// JSON form of a typed value: {"t":"int"|"bool"|"utf"|"intArray"|"utfArray"|"null","v":value}.
    /// A map of such values (SFSObject content, room and user variables) is a JSON object.
    /// </summary>
    internal static class SFSWire
    {
        public static JsonObject EncodeValue(object value)
        {
            string type;
            JsonNode v;
            if (value == null) { type = "null"; v = null; }
            else if (value is int) { type = "int"; v = (int)value; }
            else if (value is short) { type = "int"; v = (int)(short)value; }
            else if (value is bool) { type = "bool"; v = (bool)value; }
            else if (value is string) { type = "utf"; v = (string)value; }
            else if (value is int[]) { type = "intArray"; v = new JsonArray(((int[])value).Select(i => (JsonNode)i).ToArray()); }
            else if (value is string[]) { type = "utfArray"; v = new JsonArray(((string[])value).Select(s => (JsonNode)s).ToArray()); }
            else throw new ArgumentException("Unsupported value type: " + value.GetType().Name);
            return new JsonObject { ["t"] = type, ["v"] = v };
        }

        public static object DecodeValue(JsonNode node)
        {
            JsonNode v = node["v"];
            switch ((string)node["t"])
            {
                case "int": return (int)v;
                case "bool": return (bool)v;
                case "utf": return (string)v;
                case "intArray": return v.AsArray().Select(x => (int)x).ToArray();
                case "utfArray": return v.AsArray().Select(x => (string)x).ToArray();
                default: return null;
            }
        }

        public static JsonObject EncodeMap(IEnumerable<KeyValuePair<string, object>> map)
        {
            JsonObject obj = new JsonObject();
            foreach (KeyValuePair<string, object> kv in map)
                obj[kv.Key] = EncodeValue(kv.Value);
            return obj;
        }

        public static Dictionary<string, object> DecodeMap(JsonNode node)
        {
            Dictionary<string, object> map = new Dictionary<string, object>();
            if (node != null)
                foreach (KeyValuePair<string, JsonNode> kv in node.AsObject())
                    map[kv.Key] = DecodeValue(kv.Value);
            return map;
        }
    }
}
