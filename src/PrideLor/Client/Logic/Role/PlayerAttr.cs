using System;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;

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
        public uint Money { get; set; }
        public uint Pt { get; set; }
        public uint PtBind { get; set; }
        // The role's small change, set whole by MSG_S2C_RefreshChange.
        public uint ChangeValue { get; set; }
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
        /// <summary>
        /// Where the role stands and which way it faces (degrees round y) in a shared scene
        /// (wedding hall, amusement park, ceremony), as the move messages give it.
        /// </summary>
        public Vector3 RolePosition { get; set; }
        public float RoleOrient { get; set; }
        public uint FashionValue { get; set; }
        public byte Constellation { get; set; }
        /// <summary>
        /// yyyyMMdd.
        /// </summary>
        public string Birthday { get; set; }
        public bool IsCanChangeXingzuo { get; set; }
        public ProcGuide CompleteProcGuide { get; set; }
        public bool CompleteTeachGuide { get; set; }
        public bool CompleteDanceAni { get; set; }
        public int FunUnLockID { get; set; }
        public bool EnableAudition { get; set; }
        /// <summary>
        /// The mall price percentage of the role's VIP level (100 = no discount).
        /// </summary>
        public uint VIPMallDiscount { get; set; }

        private HashSet<GuideType> m_FinishedGuides = new HashSet<GuideType>();

        public PlayerAttr()
        {
            RoleName = string.Empty;
            DanceGroup = string.Empty;
            Signature = string.Empty;
            CurLineName = string.Empty;
            Birthday = string.Empty;
            IsBoy = true;
            VIPMallDiscount = 100;
            CompleteProcGuide = ProcGuide.Finish;
        }

        /// <summary>
        /// Pt and bound Pt together; setting the total keeps Pt and puts the rest in PtBind.
        /// </summary>
        public uint PtTotal
        {
            get { return Pt + PtBind; }
            set { PtBind = value > Pt ? value - Pt : 0; }
        }

        public bool HasFinishGuide(GuideType guide)
        {
            return m_FinishedGuides.Contains(guide);
        }

        public void SetFinishGuide(GuideType guide, bool finish)
        {
            if (finish)
            {
                m_FinishedGuides.Add(guide);
            }
            else
            {
                m_FinishedGuides.Remove(guide);
            }
        }

        /// <summary>
        /// The tips key of a constellation's name.
        /// </summary>
        public string GetConstellationByID(byte constellation)
        {
            return "Constellation_" + constellation;
        }

        /// <summary>
        /// The experience that fills a level's bar (no level table is shipped: 100 per level
        /// squared, at least 100).
        /// </summary>
        public uint GetTotalExpByLev(ushort level)
        {
            uint lev = Math.Max((uint)1, level);
            return 100u * lev * lev;
        }

        /// <summary>
        /// Reads the "RoleAttr" block of the role data: id, name, sex, skin, level, exp, money, Pt,
        /// bound Pt, VIP, VIP level, mall discount, transform, vehicle, badge grid count, signature,
        /// line id and name, audition, constellation, birthday, may change constellation, fashion,
        /// guide step, teach guide done, dance clip seen, unlock function id, finished guides
        /// (ushort count then ushort each).
        /// </summary>
        public void SerializeAttr(NetReadBuffer DataIn)
        {
            RoleID = DataIn.GetUInt();
            RoleName = DataIn.GetPerfixString();
            IsBoy = DataIn.GetBool();
            SkinColor = DataIn.GetByte();
            Level = DataIn.GetUShort();
            Exp = DataIn.GetUInt();
            Money = DataIn.GetUInt();
            Pt = DataIn.GetUInt();
            PtBind = DataIn.GetUInt();
            IsVIP = DataIn.GetBool();
            VIPLevel = DataIn.GetUShort();
            VIPMallDiscount = DataIn.GetByte();
            TransformID = DataIn.GetUShort();
            VehicleID = DataIn.GetUInt();
            BadgeGridNum = DataIn.GetUShort();
            Signature = DataIn.GetPerfixString();
            CurLineID = DataIn.GetInt();
            CurLineName = DataIn.GetPerfixString();
            EnableAudition = DataIn.GetBool();
            Constellation = DataIn.GetByte();
            Birthday = DataIn.GetPerfixString();
            IsCanChangeXingzuo = DataIn.GetBool();
            FashionValue = DataIn.GetUInt();
            CompleteProcGuide = (ProcGuide)DataIn.GetByte();
            CompleteTeachGuide = DataIn.GetBool();
            CompleteDanceAni = DataIn.GetBool();
            FunUnLockID = DataIn.GetInt();
            m_FinishedGuides.Clear();
            ushort count = DataIn.GetUShort();
            for (int i = 0; i < count && !DataIn.ReadError; i++)
            {
                m_FinishedGuides.Add((GuideType)DataIn.GetUShort());
            }
        }

        /// <summary>
        /// Writes the block SerializeAttr reads (the server stand-in sends it).
        /// </summary>
        public void WriteAttr(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(RoleID);
            DataOut.PutString(RoleName);
            DataOut.PutBool(IsBoy);
            DataOut.PutByte((byte)SkinColor);
            DataOut.PutUShort(Level);
            DataOut.PutUInt(Exp);
            DataOut.PutUInt(Money);
            DataOut.PutUInt(Pt);
            DataOut.PutUInt(PtBind);
            DataOut.PutBool(IsVIP);
            DataOut.PutUShort(VIPLevel);
            DataOut.PutByte((byte)VIPMallDiscount);
            DataOut.PutUShort(TransformID);
            DataOut.PutUInt(VehicleID);
            DataOut.PutUShort(BadgeGridNum);
            DataOut.PutString(Signature);
            DataOut.PutInt(CurLineID);
            DataOut.PutString(CurLineName);
            DataOut.PutBool(EnableAudition);
            DataOut.PutByte(Constellation);
            DataOut.PutString(Birthday);
            DataOut.PutBool(IsCanChangeXingzuo);
            DataOut.PutUInt(FashionValue);
            DataOut.PutByte((byte)CompleteProcGuide);
            DataOut.PutBool(CompleteTeachGuide);
            DataOut.PutBool(CompleteDanceAni);
            DataOut.PutInt(FunUnLockID);
            DataOut.PutUShort((ushort)m_FinishedGuides.Count);
            foreach (GuideType guide in m_FinishedGuides)
            {
                DataOut.PutUShort((ushort)guide);
            }
        }

        /// <summary>
        /// Adds an amount to a numerical value of the role.
        /// </summary>
        public void Change(ItemNumerical_Type type, int value)
        {
            switch (type)
            {
                case ItemNumerical_Type.Money:
                    Money = AddClamped(Money, value);
                    break;
                case ItemNumerical_Type.Pt:
                    Pt = AddClamped(Pt, value);
                    break;
                case ItemNumerical_Type.PtBind:
                    PtBind = AddClamped(PtBind, value);
                    break;
                case ItemNumerical_Type.EXP:
                    Exp = (uint)Math.Max(0, Exp + value);
                    break;
            }
        }

        private static uint AddClamped(uint current, int value)
        {
            return (uint)Math.Max(0, current + value);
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
