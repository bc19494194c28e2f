using System.Collections.Generic;

namespace PrideLor.Client.Common
{
    /// <summary>
    /// The few attributes needed to build a player model that is not the own role.
    /// </summary>
    public class BriefAttr
    {
        public uint m_nRoleID = 0;
        public string m_strRoleName = string.Empty;
        public bool m_bIsBoy = true;
        public int m_nSkinColor = 0;
        public bool m_bIsVIP = false;
        public ushort m_nVIPLevel = 0;
        public ushort m_nTransformId = 0;
        public string m_strDanceGroup = string.Empty;
        public int m_nDanceGroupPos = 0;
        public byte m_nBadgeId = 0;
        public byte m_nEffectId = 0;
        public uint m_nVehicleID = 0;
        public int m_nVehiclePos = 0;
        public Dictionary<byte, string> m_dicMedals = new Dictionary<byte, string>();
    }
}
