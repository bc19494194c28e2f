/*
 * Turns a parsed JSON object into the login server list, plus the version and the upload and
 * download endpoints. Parse must run before the getters. Each call empties the list and refills
 * it, while Version and the endpoints keep their earlier values for keys that are absent or of
 * another kind. GetString and GetInt accept both number and string values.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Common.Json;

/// <summary>
/// The server list that the login screen shows, read from a JSON object:
/// {"version":"1.0.0","upload":{"ip":..,"port":..},"download":{"ip":..,"port":..},
///  "servers":[{"id":1,"name":"..","ip":"..","port":7750,"state":101,"sign":0,"des":".."}]}.
/// Missing keys keep their defaults.
/// </summary>
public class CParserServerInfo
{
    public class ServerInfo
    {
        public int m_ServerId = 0;
        public string m_ServerName = string.Empty;
        public string m_ServerIp = string.Empty;
        public int m_ServerPort = 0;
        public int m_ServerState = 0;
        public int m_ServerSign = 0;
        public string m_ServerDes = string.Empty;
    }

    public class IPInfo
    {
        public string m_IP = string.Empty;
        public int m_Port = 0;
    }

    /// <summary>
    /// Handed out by GetServerList, and Parse clears and refills this same instance rather than
    /// replacing it, so a held reference sees the next parse.
    /// </summary>
    private List<ServerInfo> m_ServerList = new List<ServerInfo>();

    public string Version = string.Empty;
    public IPInfo UploadIPInfo = new IPInfo();
    public IPInfo DownloadIPInfo = new IPInfo();

    public void Parse(JsonNode_Object root)
    {
        // Emptied first so a null root or a missing servers array leaves no entries from an
        // earlier parse; Version and the endpoints are not reset here.
        m_ServerList.Clear();
        if (root == null)
        {
            return;
        }
        // The current value is the fallback, so a second parse without "version" keeps the first
        // one.
        Version = GetString(root, "version", Version);
        ParseIP(root["upload"] as JsonNode_Object, UploadIPInfo);
        ParseIP(root["download"] as JsonNode_Object, DownloadIPInfo);
        JsonNode_Array servers = root["servers"] as JsonNode_Array;
        if (servers == null)
        {
            return;
        }
        foreach (IJsonNode node in servers)
        {
            // Array entries that are not objects are skipped, so the list can be shorter than the
            // array.
            JsonNode_Object obj = node as JsonNode_Object;
            if (obj == null)
            {
                continue;
            }
            ServerInfo info = new ServerInfo();
            // Each field falls back on its own, so an entry holding only "id":3 is still added,
            // with an empty name and port 0.
            info.m_ServerId = GetInt(obj, "id", 0);
            info.m_ServerName = GetString(obj, "name", string.Empty);
            info.m_ServerIp = GetString(obj, "ip", string.Empty);
            info.m_ServerPort = GetInt(obj, "port", 0);
            info.m_ServerState = GetInt(obj, "state", 0);
            info.m_ServerSign = GetInt(obj, "sign", 0);
            info.m_ServerDes = GetString(obj, "des", string.Empty);
            m_ServerList.Add(info);
        }
    }

    public List<ServerInfo> GetServerList()
    {
        return m_ServerList;
    }

    /// <summary>
    /// Null for an id that is not listed.
    /// </summary>
    public ServerInfo GetServerInfoById(int id)
    {
        // Linear scan in list order; with duplicate ids the first entry wins.
        foreach (ServerInfo info in m_ServerList)
        {
            if (info.m_ServerId == id)
            {
                return info;
            }
        }
        return null;
    }

    private static void ParseIP(JsonNode_Object obj, IPInfo info)
    {
        if (obj != null)
        {
            // The fallbacks are the current values, so a missing key leaves the earlier endpoint
            // field in place.
            info.m_IP = GetString(obj, "ip", info.m_IP);
            info.m_Port = GetInt(obj, "port", info.m_Port);
        }
    }

    private static string GetString(JsonNode_Object obj, string key, string def)
    {
        IJsonNode node = obj[key];
        if (node is JsonNode_ValueString)
        {
            return (string)(JsonNode_ValueString)node;
        }
        if (node is JsonNode_ValueNumber)
        {
            // A number is turned into text by the node's own ToString, so its format follows that
            // node type.
            return node.ToString();
        }
        return def;
    }

    private static int GetInt(JsonNode_Object obj, string key, int def)
    {
        IJsonNode node = obj[key];
        if (node is JsonNode_ValueNumber)
        {
            return (int)(JsonNode_ValueNumber)node;
        }
        int value;
        // A string counts when it parses as an int: "7750" gives 7750, while "7750a" or an absent
        // key gives def.
        if (node is JsonNode_ValueString && int.TryParse((string)(JsonNode_ValueString)node, out value))
        {
            return value;
        }
        return def;
    }
}
