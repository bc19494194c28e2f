/*
 * Common read-only view of every JSON node: just its JsonType.
 */
using System;

namespace PrideLor.Client.Common.Json
{
    public interface IJsonNode
    {
        JsonType Type { get; }
    }
}
