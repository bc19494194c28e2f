/*
 * Holds the divorce-flow messages and the records they carry. The requests to cancel, force or
 * agree to a divorce or to enter the divorce animation, and the success replies, send or read
 * nothing beyond the message type. Each failure reply reads one error byte, and the chat and gift
 * requests write their content. Entering the animation returns a DivorceRoomInfo, which decodes
 * the male player, then the female player, then every recorded action, and works out from those
 * actions whether a third player must be shown and of which sex. Each action is a
 * DivorceActionInfo, which GameMsg_S2C_ReciveDivorceAction also carries on its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PrideLor.Client.Network.Pet;
using PrideLor.Client.Network.Mall;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Divorce
{
    /// <summary>
    /// Every field starts at zero or empty, so a record that was never decoded has no null strings
    /// and no null gift.
    /// </summary>
    public class DivorceActionInfo
    {
        public UInt32 m_ActionDate = 0;
        public UInt32 m_SenderID = 0;
        public byte m_SenderSex = 0;
        public string m_SenderName = String.Empty;
        public UInt32 m_ReciverID = 0;
        public byte m_ReciverSex = 0;
        public string m_ReciverName = String.Empty;
        public byte m_ActionType = 0;
        public string m_Content = String.Empty;
        public RewardItemElem m_GiftInfo = new RewardItemElem();

        public void DoDecode(NetReadBuffer DataIn)
        {
            // The read order is fixed: date, sender id, sex and name, receiver id, sex and name,
            // action type, text, and finally the gift, which reads its own bytes last.
            m_ActionDate = DataIn.GetUInt();
            m_SenderID = DataIn.GetUInt();
            m_SenderSex = DataIn.GetByte();
            m_SenderName = DataIn.GetPerfixString();
            m_ReciverID = DataIn.GetUInt();
            m_ReciverSex = DataIn.GetByte();
            m_ReciverName = DataIn.GetPerfixString();
            m_ActionType = DataIn.GetByte();
            m_Content = DataIn.GetPerfixString();
            m_GiftInfo.doDecode(DataIn);
        }
    }

    /// <summary>
    /// Room state for the divorce animation. m_NeedThirdPlayer and m_ThirdPlayerSex are not read
    /// from the wire but worked out from the action list during DoDecode.
    /// </summary>
    public class DivorceRoomInfo
    {
        /// <summary>
        /// These stay false and 0 until DoDecode finds a MarryWithOther or DivorceFinished action.
        /// </summary>
        public bool m_NeedThirdPlayer = false;
        public byte m_ThirdPlayerSex = 0;
        public DivorcePlayer m_MalePlayer = new DivorcePlayer();
        public DivorcePlayer m_FemalePlayer = new DivorcePlayer();
        public List<DivorceActionInfo> m_AllDivorceActList = new List<DivorceActionInfo>();

        public void DoDecode(NetReadBuffer DataIn)
        {
            m_MalePlayer.DoDecode(DataIn);
            m_FemalePlayer.DoDecode(DataIn);
            // The action count follows both player blocks. Each action is decoded and added in the
            // order read.
            ushort n = DataIn.GetUShort();
            for (int i = 0; i < n; i++)
            {
                DivorceActionInfo tmpInfo = new DivorceActionInfo();
                tmpInfo.DoDecode(DataIn);
                // Each action is stored before it is inspected, so actions that set the
                // third-player fields also stay in the list.
                m_AllDivorceActList.Add(tmpInfo);
                // MarryWithOther sets the third player's sex to the opposite of the sender's:
                // sender 2 gives 1, any other value gives 2.
                if (tmpInfo.m_ActionType == (byte)DivorceActionType.MarryWithOther)
                {
                    m_NeedThirdPlayer = true;
                    byte SenderSex = 2;
                    if (tmpInfo.m_SenderSex == 2)
                    {
                        SenderSex = 1;
                    }
                    m_ThirdPlayerSex = SenderSex;
                }
                else if (tmpInfo.m_ActionType == (byte)DivorceActionType.DivorceFinished)
                {
                    // DivorceFinished also calls for a third player, but here the sex follows the
                    // sender: sender 2 gives 2 and any other value gives 1. Each matching action
                    // overwrites the earlier result, so the last MarryWithOther or DivorceFinished
                    // action in the list decides both fields.
                    m_NeedThirdPlayer = true;
                    byte ReciverSex = 1;
                    if (tmpInfo.m_SenderSex == 2)
                    {
                        ReciverSex = 2;
                    }
                    m_ThirdPlayerSex = ReciverSex;
                }
            }
        }
    }

    /// <summary>
    /// One participant of the divorce room, decoded from a fixed run of role, dance-group and VIP
    /// fields followed by two byte blocks.
    /// </summary>
    public class DivorcePlayer
    {
        public uint m_RoleId = 0;
        public string m_RoleName = string.Empty;
        public byte m_RoleSex;
        public byte m_RoleSkin;
        public byte m_DanceGroupPos;
        public string m_DanceGroupName = string.Empty;
        public ushort m_DanceGroupBadgeId;
        public ushort m_DanceGroupEffectId;
        public bool m_IsVIP = false;
        public UInt16 m_VIPLevel = 0;
        public byte m_nMoveType;

        /// <summary>
        /// These stay null when GetFixLenBytes returns null for the matching block, so check them
        /// before reading.
        /// </summary>
        public NetReadBuffer m_ItemPacket;
        public NetReadBuffer m_GenePacket;

        /// <summary>
        /// DoDecode never sets these; they stay null unless assigned elsewhere.
        /// </summary>
        public PlayerPet m_PlayerPet;
        public object m_Player;

        public void DoDecode(NetReadBuffer DataIn)
        {
            // Fields are read strictly in this order, and moving any read shifts every later
            // field.
            m_RoleId = DataIn.GetUInt();
            m_RoleName = DataIn.GetPerfixString();
            m_RoleSex = DataIn.GetByte();
            m_RoleSkin = DataIn.GetByte();
            m_DanceGroupPos = DataIn.GetByte();
            m_DanceGroupName = DataIn.GetPerfixString();
            m_DanceGroupBadgeId = DataIn.GetUShort();
            m_DanceGroupEffectId = DataIn.GetUShort();
            m_IsVIP = DataIn.GetBool();
            m_VIPLevel = DataIn.GetUShort();
            m_nMoveType = DataIn.GetByte();
            // The item block is read before the gene block; swapping the two reads would give each
            // buffer the other's bytes.
            byte[] itemData = DataIn.GetFixLenBytes();
            if (itemData != null)
            {
                m_ItemPacket = new NetReadBuffer(itemData);
            }
            byte[] geneData = DataIn.GetFixLenBytes();
            if (geneData != null)
            {
                m_GenePacket = new NetReadBuffer(geneData);
            }
        }

        /// <summary>
        /// Copies the decoded fields into a BriefAttr. The item, gene, pet and move-type data are
        /// not included.
        /// </summary>
        public PrideLor.Client.Common.BriefAttr GetBriefAttr()
        {
            // m_bIsBoy is true only when the sex byte equals Sex_Type.Male. The badge and effect
            // ids are cast from ushort to byte, which keeps the low eight bits, so an id of 300
            // becomes 44.
            PrideLor.Client.Common.BriefAttr attr = new PrideLor.Client.Common.BriefAttr
            {
                m_nRoleID = m_RoleId,
                m_strRoleName = m_RoleName,
                m_bIsBoy = (m_RoleSex == (byte)Sex_Type.Male ? true : false),
                m_nSkinColor = m_RoleSkin,
                m_strDanceGroup = m_DanceGroupName,
                m_nDanceGroupPos = m_DanceGroupPos,
                m_nBadgeId = (byte)m_DanceGroupBadgeId,
                m_nEffectId = (byte)m_DanceGroupEffectId,
                m_bIsVIP = m_IsVIP,
                m_nVIPLevel = m_VIPLevel
            };
            return attr;
        }
    }

    public class GameMsg_C2S_RequestCancelDivorce : GameMsgBase
    {
        public GameMsg_C2S_RequestCancelDivorce() : 
base(GameMsgType.MSG_C2S_RequestCancelDivorce) 
        { }

        /// <summary>
        /// The cancel request has no body; its message type alone identifies it.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }

    public class GameMsg_S2C_RequestCancelDivorceSuc : GameMsgBase
    {
        public GameMsg_S2C_RequestCancelDivorceSuc() : 
base(GameMsgType.MSG_S2C_RequestCancelDivorceSuc) 
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestCancelDivorceSuc();
        }
    }

    public class GameMsg_S2C_RequestCancelDivorceFail : GameMsgBase
    {
        public byte m_ErrorType;
        public GameMsg_S2C_RequestCancelDivorceFail() : 
base(GameMsgType.MSG_S2C_RequestCancelDivorceFail) 
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The single error byte is the whole payload, and it is not interpreted here.
            m_ErrorType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestCancelDivorceFail();
        }
    }


    public class GameMsg_C2S_RequestCompulsoryDivorce : GameMsgBase
    {
        public GameMsg_C2S_RequestCompulsoryDivorce() : 
base(GameMsgType.MSG_C2S_RequestCompulsoryDivorce) 
        { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }

    public class GameMsg_S2C_RequestCompulsoryDivorceSuc : GameMsgBase
    {
        public GameMsg_S2C_RequestCompulsoryDivorceSuc() : 
base(GameMsgType.MSG_S2C_RequestCompulsoryDivorceSuc) 
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestCompulsoryDivorceSuc();
        }
    }

    public class GameMsg_S2C_RequestCompulsoryDivorceFail : GameMsgBase
    {
        public byte m_ErrorType;
        public GameMsg_S2C_RequestCompulsoryDivorceFail() : 
base(GameMsgType.MSG_S2C_RequestCompulsoryDivorceFail) 
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ErrorType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestCompulsoryDivorceFail();
        }
    }

    public class GameMsg_C2S_AgreeDivorce : GameMsgBase
    {
        public GameMsg_C2S_AgreeDivorce() : 
base(GameMsgType.MSG_C2S_AgreeDivorce) 
        { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }

    public class GameMsg_S2C_AgreeDivorceSuc : GameMsgBase
    {
        public GameMsg_S2C_AgreeDivorceSuc() : 
base(GameMsgType.MSG_S2C_AgreeDivorceSuc) 
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AgreeDivorceSuc();
        }
    }

    public class GameMsg_S2C_AgreeDivorceFail : GameMsgBase
    {
        public byte m_ErrorType;
        public GameMsg_S2C_AgreeDivorceFail() : 
base(GameMsgType.MSG_S2C_AgreeDivorceFail) 
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ErrorType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AgreeDivorceFail();
        }
    }

    public class GameMsg_C2S_DivorceChat : GameMsgBase
    {
        public string m_ChatContent = String.Empty;
        public GameMsg_C2S_DivorceChat() : 
base(GameMsgType.MSG_C2S_DivorceChat) 
        { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The chat text is the only field written.
            DataOut.PutString(m_ChatContent);
            return true;
        }
    }

    public class GameMsg_S2C_DivorceChatSuc : GameMsgBase
    {
        public GameMsg_S2C_DivorceChatSuc() : 
base(GameMsgType.MSG_S2C_DivorceChatSuc) 
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DivorceChatSuc();
        }
    }

    public class GameMsg_S2C_DivorceChatFail : GameMsgBase
    {
        public byte m_ErrorType;
        public GameMsg_S2C_DivorceChatFail() : 
base(GameMsgType.MSG_S2C_DivorceChatFail) 
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ErrorType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DivorceChatFail();
        }
    }

    public class GameMsg_C2S_DivorceSendGift : GameMsgBase
    {
        public UInt32 m_TargetId = 0;
        /// <summary>
        /// Goods are keyed by their m_nType. AddGood is the path that keeps these keys positive and
        /// unique.
        /// </summary>
        public PrideLor.Client.Common.XQHashtable m_GoodMap = new PrideLor.Client.Common.XQHashtable();
        public GameMsg_C2S_DivorceSendGift() : 
base(GameMsgType.MSG_C2S_DivorceSendGift) 
        { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The layout is the target id, then a 16-bit count of goods, then each good's own
            // encoding. The count is cast to ushort, so it must stay below 65536 to match the
            // goods that follow.
            DataOut.PutUInt(m_TargetId);
            DataOut.PutUShort((ushort)m_GoodMap.Count);
            if (m_GoodMap.Count > 0)
            {
                // Goods are written in the order that the map's Keys yields them. Each key is read
                // back as UInt32 and used to fetch its good.
                foreach (UInt32 GType in m_GoodMap.Keys)
                {
                    // Values are cast to PeddleGood, the only type AddGood stores.
                    PeddleGood good = (PeddleGood)m_GoodMap[GType];
                    if (good != null)
                    {
                        good.doEncode(DataOut);
                    }
                    else
                    {
                        // A null value ends encoding with false, after the target id, the count
                        // and any earlier goods have already been written to DataOut.
                        return false;
                    }
                }  
            }
            return true;
        }

        public bool AddGood(PeddleGood good)
        {
            // Rejects null goods, a type of 0 and a type already in the map. Adding the same type
            // twice returns false the second time and keeps the first good.
            if (null != good && good.m_nType > 0 && !m_GoodMap.Contains(good.m_nType))
            {
                m_GoodMap.Add(good.m_nType, good);
                return true;
            }
            return false;
        }
    }

    public class GameMsg_S2C_DivorceSendGiftSuc : GameMsgBase
    {
        public GameMsg_S2C_DivorceSendGiftSuc() : 
base(GameMsgType.MSG_S2C_DivorceSendGiftSuc) 
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DivorceSendGiftSuc();
        }
    }

    public class GameMsg_S2C_DivorceSendGiftFail : GameMsgBase
    {
        public byte m_ErrorType;
        public GameMsg_S2C_DivorceSendGiftFail() : 
base(GameMsgType.MSG_S2C_DivorceSendGiftFail) 
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ErrorType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DivorceSendGiftFail();
        }
    }

    public class GameMsg_S2C_ReciveDivorceAction : GameMsgBase
    {
        public byte m_DivorceState;
        public Boolean m_MaleHasSign;
        public Boolean m_FemaleHasSign;
        public DivorceActionInfo m_ActInfo = new DivorceActionInfo();
        public GameMsg_S2C_ReciveDivorceAction() : 
base(GameMsgType.MSG_S2C_ReciveDivorceAction) 
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // The divorce state and both sign flags come before the action record, which then
            // reads its own fields from the same buffer.
            m_DivorceState = DataIn.GetByte();
            m_MaleHasSign = DataIn.GetBool();
            m_FemaleHasSign = DataIn.GetBool();
            // m_ActInfo is created with the message, so this decode fills it in place.
            m_ActInfo.DoDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ReciveDivorceAction();
        }
    }

    public class GameMsg_C2S_RequestCoupleWish : GameMsgBase
    {
        public uint m_TargetId = 0;
        public GameMsg_C2S_RequestCoupleWish() : 
base(GameMsgType.MSG_C2S_RequestCoupleWish) 
        { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // Only the target role id is sent.
            DataOut.PutUInt(m_TargetId);
            return true;
        }
    }

    public class GameMsg_S2C_RequestCoupleWishRes : GameMsgBase
    {
        /// <summary>
        /// Decoded as a 16-bit count followed by that many 32-bit ids; an empty reply leaves the
        /// list empty.
        /// </summary>
        public List<uint> m_WishList = new List<uint>();
        public GameMsg_S2C_RequestCoupleWishRes() : 
base(GameMsgType.MSG_S2C_RequestCoupleWishRes) 
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            UInt16 n = DataIn.GetUShort();
            for (int i = 0; i < n; i++)
            {
                UInt32 id = DataIn.GetUInt();
                m_WishList.Add(id);
            }
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestCoupleWishRes();
        }
    }

    public class GameMsg_C2S_RequestEnterDivorceAnimation : GameMsgBase
    {
        public GameMsg_C2S_RequestEnterDivorceAnimation() : 
base(GameMsgType.MSG_C2S_RequestEnterDivorceAnimation) 
        { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            return true;
        }
    }

    public class GameMsg_S2C_EnterDivorceAnimationSuc : GameMsgBase
    {
        /// <summary>
        /// Created with the message and filled in place by doDecode.
        /// </summary>
        public DivorceRoomInfo m_DivorceRoom = new DivorceRoomInfo();
        public GameMsg_S2C_EnterDivorceAnimationSuc() : 
base(GameMsgType.MSG_S2C_EnterDivorceAnimationSuc) 
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // All room content, both players and all actions, comes from DivorceRoomInfo.DoDecode
            // on this one buffer.
            m_DivorceRoom.DoDecode(DataIn);
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_EnterDivorceAnimationSuc();
        }
    }

    public class GameMsg_S2C_EnterDivorceAnimationFail : GameMsgBase
    {
        public byte m_ErrorType;
        public GameMsg_S2C_EnterDivorceAnimationFail() : 
base(GameMsgType.MSG_S2C_EnterDivorceAnimationFail) 
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_ErrorType = DataIn.GetByte();
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_EnterDivorceAnimationFail();
        }
    }

    public class GameMsg_S2C_DivorceHaveNewCouple : GameMsgBase
    {
        public GameMsg_S2C_DivorceHaveNewCouple() : 
base(GameMsgType.MSG_S2C_DivorceHaveNewCouple) 
        { }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            // This notice has no payload; its message type is its whole content.
            return true;
        }

        public static GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_DivorceHaveNewCouple();
        }
    }
}
