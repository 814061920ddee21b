// Stand-in for the SimpleJSON library: a JSONNode wraps a System.Text.Json node and hands parsing
// and writing on to System.Text.Json. Reading a missing key gives a node that equals null and that
// attaches itself (and any missing parents) to its parent object once AsInt is set.
using System;
using System.Globalization;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace SimpleJSON
{
    public static class JSON
    {
        // Text that is not valid JSON gives a missing node, whose IsNull is true.
        public static JSONNode Parse(string text)
        {
            try
            {
                return new JSONNode(JsonNode.Parse(text), true, null, null);
            }
            catch (JsonException)
            {
                return new JSONNode(null, false, null, null);
            }
        }
    }

    public class JSONNode
    {
        private JsonNode node;      // the value; null for JSON null and for a missing node
        private bool present;       // false when the key or position was not there
        private JSONNode parent;    // the node this one was read from by key, if any
        private string key;

        internal JSONNode(JsonNode node, bool present, JSONNode parent, string key)
        {
            this.node = node;
            this.present = present;
            this.parent = parent;
            this.key = key;
        }

        public JSONNode this[string key]
        {
            get
            {
                JsonObject obj = node as JsonObject;
                if (obj != null && obj.ContainsKey(key))
                {
                    return new JSONNode(obj[key], true, this, key);
                }
                return new JSONNode(null, false, this, key);
            }
        }

        public JSONNode this[int index]
        {
            get
            {
                JsonArray array = node as JsonArray;
                if (array != null && index >= 0 && index < array.Count)
                {
                    return new JSONNode(array[index], true, null, null);
                }
                return new JSONNode(null, false, null, null);
            }
        }

        public int Count
        {
            get
            {
                if (node is JsonArray)
                {
                    return ((JsonArray)node).Count;
                }
                if (node is JsonObject)
                {
                    return ((JsonObject)node).Count;
                }
                return 0;
            }
        }

        // A string gives its text, a number or boolean its JSON text; anything else gives "".
        public string Value
        {
            get
            {
                JsonValue value = node as JsonValue;
                if (value == null)
                {
                    return "";
                }
                if (value.GetValueKind() == JsonValueKind.String)
                {
                    return value.GetValue<string>();
                }
                return value.ToJsonString();
            }
        }

        // Numbers stored as strings ("5") read the same as numbers; anything else reads as 0.
        public double AsDouble
        {
            get
            {
                double d;
                if (double.TryParse(Value, NumberStyles.Float, CultureInfo.InvariantCulture, out d))
                {
                    return d;
                }
                return 0;
            }
        }

        public int AsInt
        {
            get
            {
                return (int)AsDouble;
            }
            set
            {
                Set(JsonValue.Create(value));
            }
        }

        public bool IsNull
        {
            get
            {
                return node == null;
            }
        }

        public bool IsObject
        {
            get
            {
                return node is JsonObject;
            }
        }

        // Stores the value in this node and, when it was read by key, in the parent object.
        private void Set(JsonNode value)
        {
            if ((object)parent != null)
            {
                parent.MakeObject()[key] = value;
            }
            node = value;
            present = true;
        }

        private JsonObject MakeObject()
        {
            if (node == null)
            {
                Set(new JsonObject());
            }
            return (JsonObject)node;
        }

        public static implicit operator int(JSONNode d)
        {
            if ((object)d == null)
            {
                return 0;
            }
            return d.AsInt;
        }

        // A missing node equals null; any node that is there, even a JSON null, does not.
        public static bool operator ==(JSONNode a, object b)
        {
            if (b == null)
            {
                return (object)a == null || !a.present;
            }
            return ReferenceEquals(a, b);
        }

        public static bool operator !=(JSONNode a, object b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return this == obj;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override string ToString()
        {
            if (node == null)
            {
                return "null";
            }
            return node.ToJsonString();
        }
    }
}
