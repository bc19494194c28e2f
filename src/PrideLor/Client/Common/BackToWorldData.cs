namespace PrideLor.Client.Common
{
    /// <summary>
    /// What the world switch shows on arrival: an optional second screen and a notice (a tip key,
    /// or a kick notice naming the role when m_nRoleID is set). m_strTips is never null.
    /// </summary>
    public class BackToWorldData
    {
        public SecondFlagSwitchInfo m_SecondFlagToWorld = null;
        public string m_strTips = string.Empty;
        public uint m_nRoleID = 0;
        public string m_strRoleName = string.Empty;
        public bool m_bIsVIP = false;
        public ushort m_nVIPLevel = 0;
    }

    /// <summary>
    /// A screen to open after arriving in the world, with the data it is opened with.
    /// </summary>
    public class SecondFlagSwitchInfo
    {
        public UIFlag NextUIFlag { get; private set; }
        public object ExData { get; private set; }

        public SecondFlagSwitchInfo(UIFlag nextFlag, object exData)
        {
            NextUIFlag = nextFlag;
            ExData = exData;
        }
    }

    public class ChallengeSwitchInfo : SecondFlagSwitchInfo
    {
        public ChallengeSwitchInfo(UIFlag nextFlag, object exData)
            : base(nextFlag, exData)
        {
        }
    }

    public class GuideSwitchInfo : SecondFlagSwitchInfo
    {
        public GuideSwitchInfo(UIFlag nextFlag, object exData)
            : base(nextFlag, exData)
        {
        }
    }
}
