/*
 * Platform-dependent settings read through static properties. Each property calls its callback
 * when one is set and otherwise falls back to a built-in default. Folder paths are rebuilt on
 * every read: the writable ones append a subfolder to StorageDir, the shipped ones append to
 * Unity's streaming assets path, and the network ones join an http root built from the download IP
 * and port. The network type is the exception, because once it is set the stored value wins over
 * its callback.
 */
using System;
using UnityEngine;

namespace PrideLor.Client.Common
{
    /// <summary>
    /// Program-wide values: the folders the client reads and writes, and what the platform answers
    /// through the callbacks that CommonValueListener assigns. "In" folders are the ones shipped
    /// with the data (streaming assets); the others are the writable copies under the storage
    /// folder; "WWW" forms are the same folders as file URLs.
    /// </summary>
    public class CommonValue
    {
        /// <summary>
        /// Most callbacks are called on every read of their property, so a change in what they
        /// return shows up at once.
        /// </summary>
        public static Func<string> StorageRootDirCB = null;
        public static Func<string> StorageDirCB = null;
        public static Func<Phone_OS> PhoneOSCB = null;
        public static Func<NetworkType> StorageNetWorkTypeCB = null;
        public static Func<bool> IsNewPackage = null;
        public static Func<string> PackageSizeCB = null;
        public static Func<Version_Type> ChargeVersionCB = null;
        public static Func<AudioType> AudioTypeCB = null;
        public static Func<string> AudioExtensionTypeCB = null;
        public static Func<Version_IOS_Type> IOSVersionCB = null;
        public static Action ClearFontCB = null;
        public static Func<GameObject, Material> GetAtlasMatCB = null;
        public static Func<string> ServerSettingDownloadIPCB = null;
        public static Func<int> ServerSettingDownloadPortCB = null;
        public static Func<string> ThirdDataServerIdCB = null;

        /// <summary>
        /// The separate flag tells "never set" apart from "set to None", since None is also a valid
        /// value to store.
        /// </summary>
        private static NetworkType s_NetWorkType = NetworkType.None;
        private static bool s_bNetWorkTypeSet = false;

        public static string StorageDir
        {
            get
            {
                string dir = StorageDirCB != null ? StorageDirCB() : null;
                // An empty answer also falls back. Whatever the callback returns is used as is, so
                // it must end with a separator, because subfolder names are appended directly.
                if (string.IsNullOrEmpty(dir))
                {
                    dir = Application.persistentDataPath + "/";
                }
                return dir;
            }
        }

        public static string InDataDir
        {
            get { return Application.streamingAssetsPath + "/"; }
        }

        // Writable copies.
        public static string ConfDir { get { return StorageDir + "Conf/"; } }
        public static string LogDir { get { return StorageDir + "Log/"; } }
        public static string StaDataDir { get { return StorageDir + "StaticData/"; } }
        public static string MusicDir { get { return StorageDir + "Music/"; } }
        public static string MaterialDir { get { return StorageDir + "Material/"; } }
        public static string ImageDir { get { return StorageDir + "Image/"; } }
        public static string ClientVerDir { get { return StorageDir + "ClientVer/"; } }
        public static string ServerVerDir { get { return StorageDir + "ServerVer/"; } }
        public static string StaDataWWWDir { get { return ToWWW(StaDataDir); } }
        public static string MusicWWWDir { get { return ToWWW(MusicDir); } }
        public static string ImageWWWDir { get { return ToWWW(ImageDir); } }

        // Shipped with the data.
        public static string InStaDataDir { get { return InDataDir + "StaticData/"; } }
        public static string InMusicDir { get { return InDataDir + "Music/"; } }
        public static string InMaterialDir { get { return InDataDir + "Material/"; } }
        public static string InClientVerDir { get { return InDataDir + "ClientVer/"; } }
        public static string InServerVerDir { get { return InDataDir + "ServerVer/"; } }
        public static string InStaDataWWWDir { get { return ToWWW(InStaDataDir); } }
        public static string InMusicWWWDir { get { return ToWWW(InMusicDir); } }

        // On the download server.
        public static string NetRootDir
        {
            get { return "http://" + ServerSettingDownloadIP + ":" + ServerSettingDownloadPort + "/"; }
        }
        public static string NetVerDir { get { return NetRootDir + "ServerVer/"; } }
        public static string NetStaDataDir { get { return NetRootDir + "StaticData/"; } }
        public static string NetMusicDir { get { return NetRootDir + "Music/"; } }

        public static string ToWWW(string path)
        {
            return "file://" + path;
        }

        public static Phone_OS PhoneOS
        {
            // Android when no callback is set.
            get { return PhoneOSCB != null ? PhoneOSCB() : Phone_OS.Android; }
        }

        public static NetworkType NetWorkType
        {
            get
            {
                // Until a value is set, each read asks the callback. After a set, the callback is
                // ignored, and with neither the result is None.
                if (!s_bNetWorkTypeSet && StorageNetWorkTypeCB != null)
                {
                    return StorageNetWorkTypeCB();
                }
                return s_NetWorkType;
            }
            set
            {
                s_NetWorkType = value;
                s_bNetWorkTypeSet = true;
            }
        }

        /// <summary>
        /// A basic package ships without the extra resources and downloads them on demand.
        /// </summary>
        public static Package_Type s_PackageType
        {
            // New only when the callback exists and returns true; otherwise All.
            get { return (IsNewPackage != null && IsNewPackage()) ? Package_Type.New : Package_Type.All; }
        }

        public static string PackageSize
        {
            get { return PackageSizeCB != null ? PackageSizeCB() : string.Empty; }
        }

        public static Version_Type ChargeVersion
        {
            // The defaults below apply when a callback is missing: Free here, MPEG audio, the
            // ".smp" extension, and an empty id.
            get { return ChargeVersionCB != null ? ChargeVersionCB() : Version_Type.Free; }
        }

        public static AudioType AudioType
        {
            get { return AudioTypeCB != null ? AudioTypeCB() : AudioType.MPEG; }
        }

        public static string AudioExtensionType
        {
            get { return AudioExtensionTypeCB != null ? AudioExtensionTypeCB() : ".smp"; }
        }

        public static string ServerSettingDownloadIP
        {
            get { return ServerSettingDownloadIPCB != null ? ServerSettingDownloadIPCB() : "127.0.0.1"; }
        }

        public static int ServerSettingDownloadPort
        {
            // Port 0 when unset, which ends up in NetRootDir as ":0".
            get { return ServerSettingDownloadPortCB != null ? ServerSettingDownloadPortCB() : 0; }
        }

        public static string ThirdDataServerId
        {
            get { return ThirdDataServerIdCB != null ? ThirdDataServerIdCB() : string.Empty; }
        }
    }
}
