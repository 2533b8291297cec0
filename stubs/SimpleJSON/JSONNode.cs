// Replacement for the SimpleJSON library (namespace SimpleJSON): the JSON node tree the project
// reads and writes. Parsing is handed to System.Text.Json; JSON.Parse itself is the project's own
// SimpleJSON/JSON.cs.
using System;
using System.Globalization;
using System.IO;
using System.Text.Encodings.Web;
using System.Text.Json;
using UnityEngine;

namespace SimpleJSON
{
    /// <summary>
    /// A JSON value. Reading a key or index that is not there gives a JSONNull, which compares
    /// equal to null: its string is null, its bool false and its int 0.
    /// </summary>
    public abstract class JSONNode
    {
        /// <summary>
        /// Parses JSON text. Text that is not valid JSON throws.
        /// </summary>
        public static JSONNode Parse(string aJSON)
        {
            using (JsonDocument document = JsonDocument.Parse(aJSON))
            {
                return FromElement(document.RootElement);
            }
        }

        private static JSONNode FromElement(JsonElement element)
        {
            switch (element.ValueKind)
            {
                case JsonValueKind.Object:
                    JSONObject obj = new JSONObject();
                    foreach (JsonProperty property in element.EnumerateObject())
                    {
                        obj[property.Name] = FromElement(property.Value);
                    }
                    return obj;
                case JsonValueKind.Array:
                    JSONArray array = new JSONArray();
                    foreach (JsonElement item in element.EnumerateArray())
                    {
                        array.Add(FromElement(item));
                    }
                    return array;
                case JsonValueKind.String:
                    return new JSONString(element.GetString());
                case JsonValueKind.Number:
                    return new JSONNumber(element.GetDouble());
                case JsonValueKind.True:
                    return new JSONBool(true);
                case JsonValueKind.False:
                    return new JSONBool(false);
                default:
                    return new JSONNull();
            }
        }

        public JSONNode this[string aKey]
        {
            get { return GetByKey(aKey); }
        }

        public JSONNode this[int aIndex]
        {
            get { return GetByIndex(aIndex); }
        }

        internal virtual JSONNode GetByKey(string aKey)
        {
            return new JSONNull();
        }

        internal virtual JSONNode GetByIndex(int aIndex)
        {
            return new JSONNull();
        }

        public virtual int Count
        {
            get { return 0; }
        }

        /// <summary>
        /// The value as a string: the text of a string, the JSON of a number, bool, object or
        /// array, null for null.
        /// </summary>
        public virtual string Value
        {
            get { return ToString(); }
        }

        public virtual bool AsBool
        {
            get { return false; }
        }

        public virtual int AsInt
        {
            get { return 0; }
        }

        internal virtual float AsFloat
        {
            get { return 0f; }
        }

        public JSONObject AsObject
        {
            get { return this as JSONObject; }
        }

        public JSONArray AsArray
        {
            get { return this as JSONArray; }
        }

        /// <summary>
        /// Reads {"x":..,"y":..}; a missing part is 0.
        /// </summary>
        public Vector2 ReadVector2()
        {
            return new Vector2(this["x"].AsFloat, this["y"].AsFloat);
        }

        /// <summary>
        /// Reads {"x":..,"y":..,"z":..,"w":..}; a missing part is 0.
        /// </summary>
        public Vector4 ReadVector4()
        {
            return new Vector4(this["x"].AsFloat, this["y"].AsFloat, this["z"].AsFloat, this["w"].AsFloat);
        }

        /// <summary>
        /// Compact JSON.
        /// </summary>
        public override string ToString()
        {
            return ToString(0);
        }

        /// <summary>
        /// JSON with each level indented by aIndent spaces; 0 writes it compact.
        /// </summary>
        public string ToString(int aIndent)
        {
            JsonWriterOptions options = new JsonWriterOptions
            {
                Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping,
                Indented = aIndent > 0,
            };
            if (aIndent > 0)
            {
                options.IndentSize = aIndent;
            }
            using (MemoryStream stream = new MemoryStream())
            {
                using (Utf8JsonWriter writer = new Utf8JsonWriter(stream, options))
                {
                    Write(writer);
                }
                return System.Text.Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        internal abstract void Write(Utf8JsonWriter writer);

        private static bool IsNull(object node)
        {
            return node is null || node is JSONNull;
        }

        public static bool operator ==(JSONNode a, object b)
        {
            if (ReferenceEquals(a, b))
            {
                return true;
            }
            return IsNull(a) && IsNull(b);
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

        public static implicit operator JSONNode(string s)
        {
            return s == null ? (JSONNode)new JSONNull() : new JSONString(s);
        }

        public static implicit operator string(JSONNode d)
        {
            return d == null ? null : d.Value;
        }

        public static implicit operator bool(JSONNode d)
        {
            return d == null ? false : d.AsBool;
        }
    }

    /// <summary>
    /// JSON null, and what a missing key or index reads as.
    /// </summary>
    public class JSONNull : JSONNode
    {
        public override string Value
        {
            get { return null; }
        }

        internal override void Write(Utf8JsonWriter writer)
        {
            writer.WriteNullValue();
        }
    }

    public class JSONString : JSONNode
    {
        private readonly string m_Data;

        public JSONString(string aData)
        {
            m_Data = aData;
        }

        public override string Value
        {
            get { return m_Data; }
        }

        /// <summary>
        /// "true" or "false" (any case); false otherwise.
        /// </summary>
        public override bool AsBool
        {
            get
            {
                bool result;
                return bool.TryParse(m_Data, out result) && result;
            }
        }

        public override int AsInt
        {
            get
            {
                int result;
                return int.TryParse(m_Data, NumberStyles.Integer, CultureInfo.InvariantCulture, out result) ? result : 0;
            }
        }

        internal override float AsFloat
        {
            get
            {
                float result;
                return float.TryParse(m_Data, NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : 0f;
            }
        }

        internal override void Write(Utf8JsonWriter writer)
        {
            if (m_Data == null)
            {
                writer.WriteNullValue();
            }
            else
            {
                writer.WriteStringValue(m_Data);
            }
        }
    }

    public class JSONNumber : JSONNode
    {
        private readonly double m_Data;

        public JSONNumber(double aData)
        {
            m_Data = aData;
        }

        public override bool AsBool
        {
            get { return m_Data != 0; }
        }

        public override int AsInt
        {
            get { return (int)m_Data; }
        }

        internal override float AsFloat
        {
            get { return (float)m_Data; }
        }

        internal override void Write(Utf8JsonWriter writer)
        {
            writer.WriteNumberValue(m_Data);
        }
    }

    public class JSONBool : JSONNode
    {
        private readonly bool m_Data;

        public JSONBool(bool aData)
        {
            m_Data = aData;
        }

        public override bool AsBool
        {
            get { return m_Data; }
        }

        internal override void Write(Utf8JsonWriter writer)
        {
            writer.WriteBooleanValue(m_Data);
        }
    }
}
