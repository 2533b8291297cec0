// Replacement for the SimpleJSON library (namespace SimpleJSON): JSON objects and arrays.
using System.Collections.Generic;
using System.Text.Json;

namespace SimpleJSON
{
    /// <summary>
    /// A JSON object. Keys keep the order they were first added in; setting or adding a key that
    /// is there replaces its value.
    /// </summary>
    public class JSONObject : JSONNode
    {
        private readonly OrderedDictionary<string, JSONNode> m_Dict = new OrderedDictionary<string, JSONNode>();

        public new JSONNode this[string aKey]
        {
            get { return GetByKey(aKey); }
            set { m_Dict[aKey] = value ?? new JSONNull(); }
        }

        internal override JSONNode GetByKey(string aKey)
        {
            JSONNode node;
            return m_Dict.TryGetValue(aKey, out node) ? node : new JSONNull();
        }

        public override int Count
        {
            get { return m_Dict.Count; }
        }

        public void Add(string aKey, JSONNode aItem)
        {
            this[aKey] = aItem;
        }

        public IEnumerator<KeyValuePair<string, JSONNode>> GetEnumerator()
        {
            return m_Dict.GetEnumerator();
        }

        internal override void Write(Utf8JsonWriter writer)
        {
            writer.WriteStartObject();
            foreach (KeyValuePair<string, JSONNode> item in m_Dict)
            {
                writer.WritePropertyName(item.Key);
                item.Value.Write(writer);
            }
            writer.WriteEndObject();
        }
    }

    /// <summary>
    /// A JSON array. An index out of range reads as a JSONNull.
    /// </summary>
    public class JSONArray : JSONNode
    {
        private readonly List<JSONNode> m_List = new List<JSONNode>();

        internal override JSONNode GetByIndex(int aIndex)
        {
            return aIndex >= 0 && aIndex < m_List.Count ? m_List[aIndex] : new JSONNull();
        }

        public override int Count
        {
            get { return m_List.Count; }
        }

        public void Add(JSONNode aItem)
        {
            m_List.Add(aItem ?? new JSONNull());
        }

        public IEnumerator<JSONNode> GetEnumerator()
        {
            return m_List.GetEnumerator();
        }

        internal override void Write(Utf8JsonWriter writer)
        {
            writer.WriteStartArray();
            foreach (JSONNode item in m_List)
            {
                item.Write(writer);
            }
            writer.WriteEndArray();
        }
    }
}
