/*
 * Key-to-node map for a JSON object, filled by the parser through the indexer setter. Keys match
 * ordinally and case-sensitively, and no key order is promised.
 */
using System;
using System.Collections.Generic;

namespace PrideLor.Client.Common.Json
{
    public class JsonNode_Object : JsonNode
    {
        private Dictionary<string, IJsonNode> m_Children = new Dictionary<string, IJsonNode>();

        public override JsonType Type
        {
            get { return JsonType.Object; }
        }

        public bool ContainsKey(string key)
        {
            // Checks null first because Dictionary.ContainsKey throws on a null key.
            return key != null && m_Children.ContainsKey(key);
        }

        /// <summary>
        /// Null for a missing key. A repeated key keeps the last value.
        /// </summary>
        public IJsonNode this[string key]
        {
            get
            {
                IJsonNode node;
                return key != null && m_Children.TryGetValue(key, out node) ? node : null;
            }
            // Unlike the getter, a null key here makes the dictionary throw ArgumentNullException.
            set { m_Children[key] = value; }
        }
    }
}
