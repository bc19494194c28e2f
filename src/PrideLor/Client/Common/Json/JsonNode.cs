/*
 * Abstract base of the parser's node classes; each fixes its Type.
 */
using System;

namespace PrideLor.Client.Common.Json
{
    public abstract class JsonNode : IJsonNode
    {
        public abstract JsonType Type { get; }
    }
}
