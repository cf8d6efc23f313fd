// Stand-in for the SimpleJSON library: JSON.Parse and JSONNode over System.Text.Json (see README).
using System.Text.Json;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    public static class JSON
    {
        /// <summary> Null for empty text; malformed text throws JsonException. </summary>
        public static JSONNode Parse(string Text)
        {
            if (string.IsNullOrWhiteSpace(Text))
                return null;
            JsonNode Root = JsonNode.Parse(Text);
            return Root == null ? null : new JSONNode(Root);
        }
    }

    public class JSONNode
    {
        private readonly JsonNode Value;

        internal JSONNode(JsonNode InValue)
        {
            Value = InValue;
        }

        /// <summary> The member of an object, or null when it is missing, null, or this is not an object. </summary>
        public JSONNode this[string Key]
        {
            get
            {
                JsonObject Obj = Value as JsonObject;
                JsonNode Member;
                if (Obj == null || !Obj.TryGetPropertyValue(Key, out Member) || Member == null)
                    return null;
                return new JSONNode(Member);
            }
        }

        public static implicit operator string(JSONNode Node)
        {
            if (Node == null)
                return null;
            JsonValue Leaf = Node.Value as JsonValue;
            if (Leaf != null && Leaf.GetValueKind() == JsonValueKind.String)
                return Leaf.GetValue<string>();
            return Node.Value.ToJsonString();
        }

        public override string ToString()
        {
            return (string)this;
        }
    }
}
