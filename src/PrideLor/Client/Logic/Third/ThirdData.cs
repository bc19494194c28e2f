using System;

namespace PrideLor.Client.Logic.Third
{
    /// <summary>
    /// Who is signed in and where: account, chosen server and, for platform sign-in, the
    /// platform's ids. With the project's own account login the platform fields stay empty.
    /// </summary>
    public class ThirdData
    {
        public enum TencentPlatform : byte
        {
            None = 0,
            QQ = 1,
            WeChat = 2
        }

        public static string m_ServerId = string.Empty;
        public static string m_ServerName = string.Empty;
        public static int m_LastServerId = 0;
        public static string m_AccountId = string.Empty;
        public static string m_AccountName = string.Empty;
        public static string m_Pid = string.Empty;
        public static string m_Puid = string.Empty;
        public static TencentPlatform m_SelectedTencentPlatform = TencentPlatform.None;
        public static Action m_AdultCallBk = null;

        private static int s_UserType = 0;
        private static int s_Adult = 0;

        public static int CurUserType
        {
            get { return s_UserType; }
        }

        public static void SetUserType(string userType)
        {
            int type;
            s_UserType = int.TryParse(userType, out type) ? type : 0;
        }

        /// <summary>
        /// 0 while no anti-addiction answer says the user is an adult.
        /// </summary>
        public static int Adult
        {
            get { return s_Adult; }
        }
    }
}
