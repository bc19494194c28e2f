/*
 * Parses JSON text by recursive descent over one string and a shared cursor, m_Pos. Parse makes a
 * parser, and ParseValue looks at the first non-space char to hand off to ParseObject, ParseArray,
 * ParseString or ParseNumber. Each of those moves m_Pos past what it read. Any failure returns
 * null, and that null climbs back through every caller, so one bad token voids the whole document.
 * The literals true, false and null come back as string nodes holding their text.
 */
using System;
using System.Globalization;
using System.Text;

namespace PrideLor.Client.Common.Json
{
    /// <summary>
    /// Parses JSON text into nodes. A null, empty or malformed document gives null.
    /// </summary>
    public class Json
    {
        private string m_Text;
        /// <summary>
        /// Index of the next unread char, shared by all parse methods. Each starts here and leaves
        /// it just past what it read, which is how a caller carries on after a nested value.
        /// </summary>
        private int m_Pos;

        /// <summary>
        /// Private, so only Parse makes instances and each parse starts with its cursor at 0.
        /// </summary>
        private Json(string text)
        {
            m_Text = text;
            m_Pos = 0;
        }

        public static JsonNode Parse(string text)
        {
            if (string.IsNullOrEmpty(text))
            {
                return null;
            }
            Json parser = new Json(text);
            JsonNode node = parser.ParseValue();
            // Trailing whitespace is allowed but nothing else: "[1] " parses, while "[1] 2" leaves
            // m_Pos on the 2 and the result is null.
            parser.SkipSpace();
            if (node == null || parser.m_Pos != text.Length)
            {
                return null;
            }
            return node;
        }

        private void SkipSpace()
        {
            while (m_Pos < m_Text.Length && char.IsWhiteSpace(m_Text[m_Pos]))
            {
                ++m_Pos;
            }
        }

        private JsonNode ParseValue()
        {
            SkipSpace();
            // Input ended where a value was due, as after "[1,".
            if (m_Pos >= m_Text.Length)
            {
                return null;
            }
            char c = m_Text[m_Pos];
            if (c == '{')
            {
                return ParseObject();
            }
            if (c == '[')
            {
                return ParseArray();
            }
            if (c == '"')
            {
                string s = ParseString();
                return s == null ? null : new JsonNode_ValueString(s);
            }
            // Only '-' or a digit starts a number; ParseNumber checks the rest.
            if (c == '-' || char.IsDigit(c))
            {
                return ParseNumber();
            }
            foreach (string word in new string[] { "true", "false", "null" })
            {
                // This is a prefix match: "nullx" matches null here, and the x then fails in the
                // caller. A tail shorter than the word never matches.
                if (string.CompareOrdinal(m_Text, m_Pos, word, 0, word.Length) == 0)
                {
                    m_Pos += word.Length;
                    // Literals become string nodes holding their text, so true reads the same as
                    // the string "true".
                    return new JsonNode_ValueString(word);
                }
            }
            return null;
        }

        private JsonNode ParseObject()
        {
            JsonNode_Object obj = new JsonNode_Object();
            ++m_Pos;
            SkipSpace();
            // The empty object is handled before the loop because the loop always expects a key.
            // So "{,}" and a trailing comma, as in {"a":1,}, both fail at the key check.
            if (m_Pos < m_Text.Length && m_Text[m_Pos] == '}')
            {
                ++m_Pos;
                return obj;
            }
            while (true)
            {
                SkipSpace();
                if (m_Pos >= m_Text.Length || m_Text[m_Pos] != '"')
                {
                    return null;
                }
                string key = ParseString();
                SkipSpace();
                if (key == null || m_Pos >= m_Text.Length || m_Text[m_Pos] != ':')
                {
                    return null;
                }
                ++m_Pos;
                JsonNode value = ParseValue();
                if (value == null)
                {
                    return null;
                }
                obj[key] = value;
                SkipSpace();
                if (m_Pos >= m_Text.Length)
                {
                    return null;
                }
                // Reads and consumes the separator: '}' ends the object and ',' loops for another
                // pair.
                char c = m_Text[m_Pos++];
                if (c == '}')
                {
                    return obj;
                }
                if (c != ',')
                {
                    return null;
                }
            }
        }

        private JsonNode ParseArray()
        {
            JsonNode_Array array = new JsonNode_Array();
            ++m_Pos;
            SkipSpace();
            // Same empty case for arrays. "[1,]" fails because ParseValue meets ']' and returns
            // null.
            if (m_Pos < m_Text.Length && m_Text[m_Pos] == ']')
            {
                ++m_Pos;
                return array;
            }
            while (true)
            {
                JsonNode value = ParseValue();
                if (value == null)
                {
                    return null;
                }
                array.Add(value);
                SkipSpace();
                if (m_Pos >= m_Text.Length)
                {
                    return null;
                }
                char c = m_Text[m_Pos++];
                if (c == ']')
                {
                    return array;
                }
                if (c != ',')
                {
                    return null;
                }
            }
        }

        private string ParseString()
        {
            StringBuilder sb = new StringBuilder();
            // Called with m_Pos on the opening quote; this skips it.
            ++m_Pos;
            while (m_Pos < m_Text.Length)
            {
                char c = m_Text[m_Pos++];
                if (c == '"')
                {
                    return sb.ToString();
                }
                if (c != '\\')
                {
                    // Any other char, control chars included, is copied as is.
                    sb.Append(c);
                    continue;
                }
                if (m_Pos >= m_Text.Length)
                {
                    return null;
                }
                char e = m_Text[m_Pos++];
                switch (e)
                {
                    case 'n': sb.Append('\n'); break;
                    case 't': sb.Append('\t'); break;
                    case 'r': sb.Append('\r'); break;
                    case 'b': sb.Append('\b'); break;
                    case 'f': sb.Append('\f'); break;
                    case 'u':
                        int code;
                        if (m_Pos + 4 > m_Text.Length ||
                            !int.TryParse(m_Text.Substring(m_Pos, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out code))
                        {
                            return null;
                        }
                        sb.Append((char)code);
                        m_Pos += 4;
                        break;
                    // Any other escaped char is kept as itself, which covers \", \\ and \/.
                    default: sb.Append(e); break;
                }
            }
            // The text ran out before the closing quote.
            return null;
        }

        private JsonNode ParseNumber()
        {
            int start = m_Pos;
            // Greedy scan of number chars, with validation left to TryParse: "1.5e3" gives 1500,
            // while "1-2" is taken whole and fails.
            while (m_Pos < m_Text.Length && "+-0123456789.eE".IndexOf(m_Text[m_Pos]) >= 0)
            {
                ++m_Pos;
            }
            double value;
            // The invariant culture makes '.' the decimal mark whatever the device locale.
            if (!double.TryParse(m_Text.Substring(start, m_Pos - start), NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            {
                return null;
            }
            return new JsonNode_ValueNumber(value);
        }
    }
}
