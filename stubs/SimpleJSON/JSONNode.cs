// Stand-in for the SimpleJSON library. Not the library's code: only the members CJoystickMap and
// CJSonReader call, with parsing and writing handed to System.Text.Json.
using System.Globalization;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    public static class JSON
    {
        /// <summary>
        /// Throws System.Text.Json.JsonException when the text is not JSON.
        /// </summary>
        public static JSONNode Parse(string aJSON) => JSONNode.Wrap(JsonNode.Parse(aJSON), null, null);
    }

#pragma warning disable CS0660, CS0661
    /// <summary>
    /// A missing entry reads as a node that equals null; assigning into it creates the entry in its
    /// parent.
    /// </summary>
    public class JSONNode
    {
        private JsonNode _node;
        private JSONNode _parent;
        // A string key in an object or an int index in an array.
        private object _key;

        internal JSONNode(JsonNode aNode) => _node = aNode;

        public JSONNode this[string aKey]
        {
            get { return Wrap((_node as JsonObject)?[aKey], this, aKey); }
            set { Container(new JsonObject())[aKey] = value?._node; }
        }

        public JSONNode this[int aIndex]
        {
            get
            {
                JsonArray array = _node as JsonArray;
                return Wrap(array != null && aIndex >= 0 && aIndex < array.Count ? array[aIndex] : null, this, aIndex);
            }
        }

        public int Count => _node is JsonArray array ? array.Count : 0;
        public string Value => _node is JsonValue value && value.TryGetValue(out string text) ? text : _node?.ToJsonString();

        public int AsInt
        {
            get { return (int)AsFloat; }
            set { Attach(JsonValue.Create(value)); }
        }

        public float AsFloat
        {
            get { return float.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out float number) ? number : 0; }
            set { Attach(JsonValue.Create(value)); }
        }

        /// <summary>
        /// A missing entry reads as an empty array; another value as null.
        /// </summary>
        public JSONArray AsArray => _node == null ? new JSONArray() : this as JSONArray;
        public override string ToString() => _node == null ? "null" : _node.ToJsonString();
        public static implicit operator JSONNode(string aValue) => new JSONNode(aValue == null ? null : JsonValue.Create(aValue));
        public static implicit operator string(JSONNode aNode) => aNode == null ? null : aNode.Value;

        public static bool operator ==(JSONNode aLeft, object aRight)
        {
            bool leftNull = ReferenceEquals(aLeft, null) || aLeft._node == null;
            bool rightNull = aRight == null || (aRight is JSONNode right && right._node == null);
            return ReferenceEquals(aLeft, aRight) || (leftNull && rightNull);
        }

        public static bool operator !=(JSONNode aLeft, object aRight) => !(aLeft == aRight);

        internal static JSONNode Wrap(JsonNode aNode, JSONNode aParent, object aKey)
        {
            JSONNode node = aNode is JsonArray ? new JSONArray() : aNode is JsonObject ? new JSONObject() : new JSONNode(null);
            node._node = aNode;
            node._parent = aParent;
            node._key = aKey;
            return node;
        }

        private T Container<T>(T aEmpty) where T : JsonNode
        {
            if (!(_node is T))
            {
                Attach(aEmpty);
            }
            return (T)_node;
        }

        private void Attach(JsonNode aNode)
        {
            _node = aNode;
            if (_key is string key)
            {
                _parent.Container(new JsonObject())[key] = aNode;
            }
            else if (_key is int index)
            {
                JsonArray array = _parent.Container(new JsonArray());
                if (index < array.Count)
                {
                    array[index] = aNode;
                }
                else
                {
                    array.Add(aNode);
                }
            }
        }
    }

    public class JSONArray : JSONNode
    {
        public JSONArray() : base(new JsonArray())
        {
        }
    }

    public class JSONObject : JSONNode
    {
        public JSONObject() : base(new JsonObject())
        {
        }
    }
}
