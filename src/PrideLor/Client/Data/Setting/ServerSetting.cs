/*
 * Supplies server, upload and download hosts and ports, plus a web download URL, read once from
 * Servers.ini in the asset folder. Absent keys fall back to built-in values, except the URL, whose
 * default is empty. InitServerSetting must set the folder before the first property access, which
 * builds the single instance and loads every key. The setters replace the cached value and write
 * it into the in-memory ini data on every call, without the change check the other setting classes
 * use.
 */
using System.Text;
using PrideLor.Client.Common;

namespace PrideLor.Client.Data.Setting
{
    public class ServerSetting
    {
        private static ServerSetting s_ServerSetting = null;
        private XQIni m_ServerData = new XQIni();
        private string m_strServIP = string.Empty;
        private int m_nServPort = 0;
        private string m_strUploadIp = string.Empty;
        private int m_nUploadPort = 0;
        private string m_strDownloadIp = string.Empty;
        private int m_nDownloadPort = 0;
        private string m_strWWWDownLoadUrl = string.Empty;
        private static string s_AssetDir = string.Empty;


        public ServerSetting()
        {

        }
        
        /// <summary>
        /// Builds and fills the instance only once. Afterwards the cached values are served even if
        /// the folder changes.
        /// </summary>
        private static ServerSetting serversetting
        {
            get
            {
                if (s_ServerSetting == null)
                {
                    s_ServerSetting = new ServerSetting();
                    // The file name is appended straight to s_AssetDir, so the folder needs a
                    // trailing separator.
                    s_ServerSetting.m_ServerData.LoadIni(s_AssetDir + "Servers.ini", false, false);
                    // Each host and port has a compiled-in default, so a missing or partial
                    // Servers.ini still yields a value for every endpoint.
                    s_ServerSetting.m_strServIP = s_ServerSetting.m_ServerData.GetString("Server", "ServerIp", "203.0.113.10");
                    s_ServerSetting.m_nServPort = s_ServerSetting.m_ServerData.GetInt("Server", "ServerPort", 7750);
                    s_ServerSetting.m_strUploadIp = s_ServerSetting.m_ServerData.GetString("Upload", "UploadIp", "upload.gameservice.example");
                    s_ServerSetting.m_nUploadPort = s_ServerSetting.m_ServerData.GetInt("Upload", "UploadPort", 8887);
                    s_ServerSetting.m_strDownloadIp = s_ServerSetting.m_ServerData.GetString("Download", "DownloadIp", "download.gameservice.example");
                    s_ServerSetting.m_nDownloadPort = s_ServerSetting.m_ServerData.GetInt("Download", "DownloadPort", 8887);
                    // Defaults to string.Empty rather than null, so callers can test it with
                    // string.IsNullOrEmpty.
                    s_ServerSetting.m_strWWWDownLoadUrl = s_ServerSetting.m_ServerData.GetString("WWWDownload", "url", string.Empty);
                }
                return s_ServerSetting;
            }
        }

        public static void InitServerSetting(string assetDir)
        {
            s_AssetDir = assetDir;
        }

        public static string ServerIP
        {
            get
            {
                return serversetting.m_strServIP;
            }
            // Accepts any string, including null or empty, and updates both the cache and the ini
            // data unconditionally.
            set
            {
                serversetting.m_strServIP = value;
                serversetting.m_ServerData.SetString("Server", "serverIp", value);                
            }
        }

        public static int ServerPort
        {
            get
            {
                return serversetting.m_nServPort;
            }
            // A port is stored without any range check; for example, -1 or 70000 would be kept as
            // given.
            set
            {
                serversetting.m_nServPort = value;
                serversetting.m_ServerData.SetInt("Server", "serverport", value);
            }
        }

        public static string UploadIP
        {
            get
            {
                return serversetting.m_strUploadIp;
            }
            set
            {
                serversetting.m_strUploadIp = value;
                serversetting.m_ServerData.SetString("Upload", "UploadIp", value);
            }
        }

        public static int UploadPort
        {
            get
            {
                return serversetting.m_nUploadPort;
            }
            set
            {
                serversetting.m_nUploadPort = value;
                serversetting.m_ServerData.SetInt("Upload", "UploadPort", value);
            }
        }

        public static string DownloadIP
        {
            get
            {
                return serversetting.m_strDownloadIp;
            }
            set
            {
                serversetting.m_strDownloadIp = value;
                serversetting.m_ServerData.SetString("Download", "DownloadIp", value);
            }
        }

        public static int DownloadPort
        {
            get
            {
                return serversetting.m_nDownloadPort;
            }
            set
            {
                serversetting.m_nDownloadPort = value;
                serversetting.m_ServerData.SetInt("Download", "DownloadPort", value);
            }
        }

        /// <summary>
        /// Only ServerSetting's URL setter has a guard, shown below.
        /// </summary>
        public static string WWWDownLoadUrl
        {
            set
            {
                // Null or empty values are ignored, so once a URL is set this property cannot
                // clear it and the getter keeps returning the previous value.
                if (!string.IsNullOrEmpty(value))
                {
                    serversetting.m_strWWWDownLoadUrl = value;
                    serversetting.m_ServerData.SetString("WWWDownload", "url", value);
                }
            }
            get
            {
                return serversetting.m_strWWWDownLoadUrl;
            }
        }
    }
}
