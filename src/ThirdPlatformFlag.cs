/*
 * Static third-party account flags, which start with no player switch, an empty PUID and the
 * not-bound state.
 */
using PrideLor.Client.Common;
using UnityEngine;

public class ThirdPlatformFlag
{
    public static bool s_bSwitchPlayer = false;
    public static string s_PUID = string.Empty;
    public static string s_strTWUserBindState = CommonDef.TAIWAN_USER_BIND_STATE_NO;
    public static bool s_bTWSwitchPlayer = false;
}
