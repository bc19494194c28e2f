/*
 * Ordered children of a JSON array, appended by the parser in document order through Add. Readers
 * use Count, the indexer or foreach, and nothing here removes or replaces an element.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace PrideLor.Client.Common.Json
{
    public class JsonNode_Array : JsonNode, IEnumerable<IJsonNode>
    {
        /// <summary>
        /// Accepts any IJsonNode, null included; the parser only adds non-null values.
        /// </summary>
        private List<IJsonNode> m_Items = new List<IJsonNode>();

        public override JsonType Type
        {
            get { return JsonType.Array; }
        }

        public int Count
        {
            get { return m_Items.Count; }
        }

        /// <summary>
        /// Null for an index outside the array.
        /// </summary>
        public IJsonNode this[int index]
        {
            get { return index >= 0 && index < m_Items.Count ? m_Items[index] : null; }
        }

        public void Add(IJsonNode node)
        {
            m_Items.Add(node);
        }

        public IEnumerator<IJsonNode> GetEnumerator()
        {
            return m_Items.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_Items.GetEnumerator();
        }
    }
}
