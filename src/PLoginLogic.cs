using System.IO;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Third;
using UnityEngine;

/// <summary>
/// Login side of the player: the server list shipped with the data, and the note of a login.
/// </summary>
public class PLoginLogic
{
    public const string SERVER_LIST_FILE = "ServerList.json";

    /// <summary>
    /// The server list (JSON, as CParserServerInfo reads it) from StreamingAssets/ServerList.json;
    /// empty when the file is missing.
    /// </summary>
    public static string GetServerInfo()
    {
        string path = CommonValue.InDataDir + SERVER_LIST_FILE;
        if (!File.Exists(path))
        {
            Debug.LogWarning("PLoginLogic.GetServerInfo: no server list at " + path);
            return string.Empty;
        }
        return File.ReadAllText(path, CommonFunc.GetCharsetEncoding());
    }

    /// <summary>
    /// Remembers the server logged into, for the next start.
    /// </summary>
    public static void DidLogin(uint roleId)
    {
        PrideLor.Client.Data.Setting.PlayerSetting.LastServerID = ThirdData.m_LastServerId;
    }
}
