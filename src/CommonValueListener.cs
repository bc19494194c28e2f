/*
 * Binds each CommonValue callback to this client's logic or to a fixed value. Binding happens as a
 * side effect of reading RegistListener, and every read rebinds them all and returns the same
 * message.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Third;
using PrideLor.Client.Data.Setting;

public class CommonValueListener
{
	public static string RegistListener
	{
		get
		{
			//  Note: Assignment of Logic functions to CommonValue callbacks
			CommonValue.StorageRootDirCB = PCommonLogic.GetAndroidSDCardDir;
			CommonValue.StorageDirCB = PCommonLogic.GetStorageDir;
			CommonValue.PhoneOSCB = GetPhoneOS;
			CommonValue.StorageNetWorkTypeCB = PAutoUpdateLogic.GetNetWorkType;
			CommonValue.IsNewPackage = PAutoUpdateLogic.IsBasicPackage;
			CommonValue.PackageSizeCB = PAutoUpdateLogic.GetExtraPackageSize;
			CommonValue.ChargeVersionCB = GetChargeVersion;
			CommonValue.AudioTypeCB = GetAudioType;
			CommonValue.AudioExtensionTypeCB = GetAudioExtensionType;
			CommonValue.IOSVersionCB = GetIOSVersion;
			CommonValue.ClearFontCB = ClearFont;
			CommonValue.GetAtlasMatCB = GetAtlasMat;
			CommonValue.ServerSettingDownloadIPCB = GetServerSettingDownloadIP;
			CommonValue.ServerSettingDownloadPortCB = GetServerSettingDownloadPort;
			CommonValue.ThirdDataServerIdCB = GetThirdDataServerId;
			return "Regist CommonValue success.";
		}
	}

	/// <summary>
	/// Always reports Android, whatever platform is actually running.
	/// </summary>
	private static Phone_OS GetPhoneOS()
	{
		Phone_OS res = Phone_OS.Android;
		return res;
	}
	private static Version_Type GetChargeVersion()
	{
		Version_Type res = Version_Type.Free;
		return res;
	}

	private static UnityEngine.AudioType GetAudioType()
	{
		return UnityEngine.AudioType.MPEG;
	}

	private static string GetAudioExtensionType()
	{
		// Audio files use this extension together with the MPEG type from GetAudioType.
		return ".smp";
	}

	private static Version_IOS_Type GetIOSVersion()
	{
		Version_IOS_Type res = Version_IOS_Type.Official;
		return res;
	}

	private static void ClearFont()
	{
		UIFont.ClearDynamicFontImmediate();
	}

	/// <summary>
	/// Returns a material only for an atlas that has no replacement; a GameObject without a
	/// UIAtlas, or with one that redirects to another atlas, gives null.
	/// </summary>
	private static UnityEngine.Material GetAtlasMat(UnityEngine.GameObject go)
	{
		UIAtlas uiatlas = go.GetComponent<UIAtlas>();
		if (uiatlas != null && uiatlas.replacement == null)
		{
			return uiatlas.spriteMaterial;
		}
		return null;
	}

    /// <summary>
    /// These three getters read their settings at call time, so later changes to ServerSetting or
    /// ThirdData are picked up.
    /// </summary>
    private static string GetServerSettingDownloadIP()
    {
        return ServerSetting.DownloadIP;
    }

    private static int GetServerSettingDownloadPort()
    {
        return ServerSetting.DownloadPort;
    }

    private static string GetThirdDataServerId()
    {
        return ThirdData.m_ServerId;
    }
}
