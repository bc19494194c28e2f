using System;
using System.Collections.Generic;

namespace PrideLor.Client.Loader
{
    /// <summary>
    /// Resource version lists. The client's files are the current ones (no resource server), so no
    /// resource needs an update and the version config is ready once the version tip has loaded.
    /// </summary>
    public class WWWDownLoaderConfig
    {
        public static bool IsVersionConfigInfoReady = false;
        public static bool HasParseClientConfig = false;
        public static bool HasParseServerConfig = false;

        private static Dictionary<string, string> s_ClientConfigs = new Dictionary<string, string>();
        private static Dictionary<string, string> s_ServerConfigs = new Dictionary<string, string>();

        /// <summary>
        /// Keeps the text of a local version list (empty when the file is missing).
        /// </summary>
        public static void ParseClientResourcesConfig(string dir, string name)
        {
            string path = dir + name;
            s_ClientConfigs[name] = System.IO.File.Exists(path) ? System.IO.File.ReadAllText(path) : string.Empty;
        }

        public static void ParseServerResourcesConfig(string name, string data)
        {
            s_ServerConfigs[name] = data ?? string.Empty;
        }

        public static void CheckResVersion()
        {
            IsVersionConfigInfoReady = true;
        }

        public static bool CheckResNeedUpdate(string name)
        {
            return false;
        }
    }
}
