/// <summary>
/// Stand-in for the platform's user centre: there is no platform account to show or bind.
/// </summary>
public class PUserLogic
{
    public static void OnLevelUp(int level)
    {
    }

    public static void SendVisitorBindMessage()
    {
    }

    public static void SetPlatformUserInfo(string payment, string serverName, string roleId, string roleName,
        string roleLevel, string money, string group, string vipLevel)
    {
    }

    public static void ShowAccountMgr(string puid, uint roleId)
    {
    }
}
