/*
 * Holds a JSON number as a double; both explicit casts turn a null node into 0.
 */
using System;
using System.Globalization;

namespace PrideLor.Client.Common.Json
{
    public class JsonNode_ValueNumber : JsonNode
    {
        private double m_Value;

        public JsonNode_ValueNumber(double value)
        {
            m_Value = value;
        }

        public override JsonType Type
        {
            get { return JsonType.Value_Number; }
        }

        public static explicit operator int(JsonNode_ValueNumber node)
        {
            // Truncates toward zero: 2.9 gives 2 and -2.9 gives -2.
            return node == null ? 0 : (int)node.m_Value;
        }

        public static explicit operator double(JsonNode_ValueNumber node)
        {
            return node == null ? 0 : node.m_Value;
        }

        public override string ToString()
        {
            // The invariant culture keeps '.' as the decimal mark on any device locale.
            return m_Value.ToString(CultureInfo.InvariantCulture);
        }
    }
}
