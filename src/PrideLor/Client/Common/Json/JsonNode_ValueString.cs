using System;

namespace PrideLor.Client.Common.Json
{
    /// <summary>
    /// Also stands for true, false and null, kept as their text.
    /// </summary>
    public class JsonNode_ValueString : JsonNode
    {
        private string m_Value;

        public JsonNode_ValueString(string value)
        {
            m_Value = value;
        }

        public override JsonType Type
        {
            get { return JsonType.Value_String; }
        }

        public static explicit operator string(JsonNode_ValueString node)
        {
            return node == null ? null : node.m_Value;
        }

        public override string ToString()
        {
            return m_Value;
        }
    }
}
