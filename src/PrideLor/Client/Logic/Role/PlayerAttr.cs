using System;
using PrideLor.Client.Common;

namespace PrideLor.Client.Logic.Role
{
    /// <summary>
    /// The attributes of a role that screens read: identity, look, money, VIP, vehicle, line.
    /// </summary>
    public class PlayerAttr
    {
        public uint RoleID { get; set; }
        public string RoleName { get; set; }
        public bool IsBoy { get; set; }
        public int SkinColor { get; set; }
        public ushort Level { get; set; }
        public uint Exp { get; set; }
        public int Money { get; set; }
        public int Pt { get; set; }
        public int PtBind { get; set; }
        public bool IsVIP { get; set; }
        public ushort VIPLevel { get; set; }
        public ushort TransformID { get; set; }
        public uint VehicleID { get; set; }
        public int VehiclePos { get; set; }
        public string DanceGroup { get; set; }
        public int DanceGroupPos { get; set; }
        public byte BadgeId { get; set; }
        public byte EffectId { get; set; }
        public ushort BadgeGridNum { get; set; }
        public string Signature { get; set; }
        public int CurLineID { get; set; }
        public string CurLineName { get; set; }
        public bool HasFirstReCharge { get; set; }

        public PlayerAttr()
        {
            RoleName = string.Empty;
            DanceGroup = string.Empty;
            Signature = string.Empty;
            CurLineName = string.Empty;
            IsBoy = true;
        }

        public int PtTotal
        {
            get { return Pt + PtBind; }
        }

        /// <summary>
        /// Adds an amount to a numerical value of the role.
        /// </summary>
        public void Change(ItemNumerical_Type type, int value)
        {
            switch (type)
            {
                case ItemNumerical_Type.Money:
                    Money += value;
                    break;
                case ItemNumerical_Type.Pt:
                    Pt += value;
                    break;
                case ItemNumerical_Type.PtBind:
                    PtBind += value;
                    break;
                case ItemNumerical_Type.EXP:
                    Exp = (uint)Math.Max(0, (long)Exp + value);
                    break;
            }
        }

        public static PlayerAttr FromBrief(BriefAttr brief)
        {
            PlayerAttr attr = new PlayerAttr();
            if (brief != null)
            {
                attr.RoleID = brief.m_nRoleID;
                attr.RoleName = brief.m_strRoleName;
                attr.IsBoy = brief.m_bIsBoy;
                attr.SkinColor = brief.m_nSkinColor;
                attr.IsVIP = brief.m_bIsVIP;
                attr.VIPLevel = brief.m_nVIPLevel;
                attr.TransformID = brief.m_nTransformId;
                attr.DanceGroup = brief.m_strDanceGroup;
                attr.DanceGroupPos = brief.m_nDanceGroupPos;
                attr.BadgeId = brief.m_nBadgeId;
                attr.EffectId = brief.m_nEffectId;
                attr.VehicleID = brief.m_nVehicleID;
                attr.VehiclePos = brief.m_nVehiclePos;
            }
            return attr;
        }
    }
}
