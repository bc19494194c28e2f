using PrideLor.Client.Common;

/// <summary>
/// Stand-in for the platform's package updater: the data ships whole, so there is no extra
/// package to fetch.
/// </summary>
public class PAutoUpdateLogic
{
    public static void DownloadPackage()
    {
    }

    public static bool IsBasicPackage()
    {
        return false;
    }

    public static NetworkType GetNetWorkType()
    {
        return NetworkType._Wifi;
    }

    public static string GetExtraPackageSize()
    {
        return "0";
    }
}
