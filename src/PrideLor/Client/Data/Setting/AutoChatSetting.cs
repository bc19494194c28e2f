/*
 * Keeps the auto-chat state (role id, chat text, chat count, cumulate count and a hold-time
 * string) in one lazily built instance backed by AutoChatSetting.ini in the configuration folder.
 * InitAutoChatSetting must set that folder before any property is first used. The first access
 * writes a default file if none exists, loads it, and copies each key into a field. Getters then
 * serve the cached fields. Setters update both the field and the in-memory ini data, and the
 * numeric setters skip both when the value is unchanged.
 */
using System.Text;
using PrideLor.Client.Common;
using System.IO;

namespace PrideLor.Client.Data.Setting
{
    public class AutoChatSetting
    {
        private static AutoChatSetting s_AutoChatSetting = null;
        private XQIni m_AutoChatData = new XQIni();
        private string m_strAutoContent = string.Empty;
        private uint m_nRoleID = 0;
        private int m_nAutoCount = 0;
        private int m_nCumulateCount = 1;
        private string m_strHoldTime = string.Empty;
        private static string s_ConfDir = string.Empty;

        public AutoChatSetting()
        {

        }
        
        /// <summary>
        /// Builds the single instance on first access and returns the cached one afterwards, so the
        /// folder read here is fixed once the instance exists.
        /// </summary>
        private static AutoChatSetting autoChatSetting
        {
            get
            {
                if (s_AutoChatSetting == null)
                {
                    s_AutoChatSetting = new AutoChatSetting();
                    // With an empty s_ConfDir this is just the file name, resolved against the
                    // process's current directory.
                    string AutoSetting = s_ConfDir + "AutoChatSetting.ini";
                    // Seeding a default file means LoadIni below has a file to read on a first
                    // run. The written values match the getters' fallbacks, except ChatContent,
                    // whose fallback is null.
                    if (!File.Exists(AutoSetting))
                    {
                        using (StreamWriter sw = new StreamWriter(AutoSetting, false, CommonFunc.GetCharsetEncoding()))
                        {
                            sw.WriteLine("[AutoChat]");
                            sw.WriteLine("RoleID=" + 0);
                            sw.WriteLine("ChatContent=aa");
                            sw.WriteLine("ChatCount=" + 0);
                            sw.WriteLine("CulumateCount=" + 1);
                            sw.WriteLine("HoldTime=01/01/2015 00:00");
                            sw.Close();
                        }
                    }
                    s_AutoChatSetting.m_AutoChatData.LoadIni(AutoSetting, false, false);
                    // The id is kept as an int in the ini. A role id above int.MaxValue goes
                    // through the (int) cast in the RoleID setter, so 4294967295 is written as -1,
                    // and this (uint) cast turns -1 back into 4294967295.
                    s_AutoChatSetting.m_nRoleID = (uint)s_AutoChatSetting.m_AutoChatData.GetInt("AutoChat", "RoleID", 0);
                    s_AutoChatSetting.m_strAutoContent = s_AutoChatSetting.m_AutoChatData.GetString("AutoChat", "ChatContent", null);
                    s_AutoChatSetting.m_nAutoCount = s_AutoChatSetting.m_AutoChatData.GetInt("AutoChat", "ChatCount", 0);
                    s_AutoChatSetting.m_nCumulateCount = s_AutoChatSetting.m_AutoChatData.GetInt("AutoChat", "CulumateCount", 1);
                    s_AutoChatSetting.m_strHoldTime = s_AutoChatSetting.m_AutoChatData.GetString("AutoChat", "HoldTime", null);
                }
                return s_AutoChatSetting;
            }
        }

        public static void InitAutoChatSetting(string confDir)
        {
            s_ConfDir = confDir;
        }

        public static uint RoleID
        {
            get
            {
                return autoChatSetting.m_nRoleID;
            }
            set
            {
                // Only a changed value is written. Reading autoChatSetting has already built
                // s_AutoChatSetting, so the static field used directly on the next lines is
                // non-null.
                if (autoChatSetting.m_nRoleID != value)
                {
                    autoChatSetting.m_nRoleID = value;
                    s_AutoChatSetting.m_AutoChatData.SetInt("AutoChat", "RoleID", (int)value);
                }
            }
        }

        public static string AutoContent
        {
            get
            {
                return autoChatSetting.m_strAutoContent;
            }
            set
            {
                // Text and hold time are written on every set with no change check, and a null
                // value is passed straight to SetString.
                autoChatSetting.m_strAutoContent = value;
                s_AutoChatSetting.m_AutoChatData.SetString("AutoChat", "ChatContent", value);
            }
        }

        public static string HoldTime
        {
            get
            {
                return autoChatSetting.m_strHoldTime;
            }
            set
            {
                autoChatSetting.m_strHoldTime = value;
                s_AutoChatSetting.m_AutoChatData.SetString("AutoChat", "HoldTime", value);
            }
        }
  		  		  
        public static int AutoCount
        {
            get
            {
                return autoChatSetting.m_nAutoCount;
            }
            set
            {
                if (autoChatSetting.m_nAutoCount != value)
                {
                    autoChatSetting.m_nAutoCount = value;
                    s_AutoChatSetting.m_AutoChatData.SetInt("AutoChat", "ChatCount", value);
                }
            }
        }

        public static int CumulateCount
        {
            get
            {
                return autoChatSetting.m_nCumulateCount;
            }
            set
            {
                if (autoChatSetting.m_nCumulateCount != value)
                {
                    autoChatSetting.m_nCumulateCount = value;
                    s_AutoChatSetting.m_AutoChatData.SetInt("AutoChat", "CulumateCount", value);
                }
            }
        }
    }
}
