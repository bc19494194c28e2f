using System;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Room;

namespace PrideLor.Client.Network.SystemSetting
{
    /// <summary>
    /// The server's system settings for this session: limits, prices, the defaults it chose and
    /// the function switches. Filled by LoadSystemSetInfo from the "SystemSetting" part of the
    /// create-role success message. A function the server did not name keeps its default: on,
    /// except the hiding switches (HideForIos, Destory), which default to off.
    ///
    /// Layout read (in order): bool recharge open, bool first recharge open, byte default move
    /// type, string social share text, uint share reward bound M coins, uint red envelope value,
    /// uint vote card item, uint intimacy to marry, ushort level for couple, ushort level to live,
    /// uint dance group min contribution, uint experience card item, ushort experience max uses,
    /// uint studio activity time, string guide music, ushort switch count then per switch
    /// (int function, bool on).
    /// </summary>
    public class SystemManager
    {
        private static SystemManager s_SysMgr = null;

        public bool m_RechargeOpen = true;
        public bool m_FirstRechargeOpen = true;
        public PlayerMoveType m_DefPlayerMoveType = PlayerMoveType.Walk;
        public string m_strSocialShareText = string.Empty;
        public uint m_nSocialShareRewardBindMCoin = 0;
        public uint m_nRedEnvelopeValue = 0;
        public uint m_VoteCard = 0;
        public uint m_MinIntiForMarry = 0;
        public ushort m_MinLevForCouple = 0;
        public ushort m_RequiredLevelToLive = 0;
        public uint m_DanceGroupMinContri = 0;
        public uint m_ExperienceCard = 0;
        public ushort m_ExperienceMaxUsedTime = 0;
        public uint m_StudioActivityTime = 0;
        public string m_GuideMusic = string.Empty;
        public string m_LoadingAD = string.Empty;
        public List<HeartBeatEffectInfo> m_HeartBeatEffectInfo = new List<HeartBeatEffectInfo>();
        public Dictionary<int, bool> m_functionSwitchDic = new Dictionary<int, bool>();

        private List<int> m_ExperienceClothTypes = new List<int>();
        private Dictionary<int, List<uint>> m_FresherClothBoy = new Dictionary<int, List<uint>>();
        private Dictionary<int, List<uint>> m_FresherClothGirl = new Dictionary<int, List<uint>>();

        public SystemManager()
        {
            ResetSwitches();
        }

        public static SystemManager SysMgr
        {
            get
            {
                if (s_SysMgr == null)
                {
                    s_SysMgr = new SystemManager();
                }
                return s_SysMgr;
            }
        }

        private void ResetSwitches()
        {
            m_functionSwitchDic.Clear();
            foreach (FunctionSwitch func in Enum.GetValues(typeof(FunctionSwitch)))
            {
                m_functionSwitchDic[(int)func] = func != FunctionSwitch.HideForIos && func != FunctionSwitch.Destory;
            }
        }

        public bool GetFunctionState(FunctionSwitch func)
        {
            bool state;
            if (m_functionSwitchDic.TryGetValue((int)func, out state))
            {
                return state;
            }
            return true;
        }

        public void LoadSystemSetInfo(NetReadBuffer buf)
        {
            if (buf == null)
            {
                return;
            }
            m_RechargeOpen = buf.GetBool();
            m_FirstRechargeOpen = buf.GetBool();
            m_DefPlayerMoveType = (PlayerMoveType)buf.GetByte();
            m_strSocialShareText = buf.GetPerfixString();
            m_nSocialShareRewardBindMCoin = buf.GetUInt();
            m_nRedEnvelopeValue = buf.GetUInt();
            m_VoteCard = buf.GetUInt();
            m_MinIntiForMarry = buf.GetUInt();
            m_MinLevForCouple = buf.GetUShort();
            m_RequiredLevelToLive = buf.GetUShort();
            m_DanceGroupMinContri = buf.GetUInt();
            m_ExperienceCard = buf.GetUInt();
            m_ExperienceMaxUsedTime = buf.GetUShort();
            m_StudioActivityTime = buf.GetUInt();
            m_GuideMusic = buf.GetPerfixString();

            ResetSwitches();
            ushort count = buf.GetUShort();
            for (int i = 0; i < count; ++i)
            {
                int func = buf.GetInt();
                bool on = buf.GetBool();
                m_functionSwitchDic[func] = on;
            }
        }

        public bool IsExperienceClothType(int clothType)
        {
            return m_ExperienceClothTypes.Contains(clothType);
        }

        public List<uint> GetFresherCloth(int styleIndex, bool isBoy)
        {
            List<uint> list;
            Dictionary<int, List<uint>> dic = isBoy ? m_FresherClothBoy : m_FresherClothGirl;
            if (dic.TryGetValue(styleIndex, out list))
            {
                return list;
            }
            return new List<uint>();
        }

        public void DestroySysData()
        {
            s_SysMgr = null;
        }
    }
}
