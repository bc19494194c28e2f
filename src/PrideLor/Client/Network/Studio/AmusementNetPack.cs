/*
 * Builds and parses the client's network messages for photo studios and time eggs: creating,
 * entering, quitting and closing a studio, invitations, kicks, player and studio state, movement,
 * curtain and renewal, plus time egg sync and reward queries. Client-to-server types expose public
 * fields that doEncode writes to a NetWriteBuffer, and server-to-client types fill their fields in
 * doDecode from a NetReadBuffer. Each server-to-client type also has a static CreateMsg factory.
 * The helper records StudioMsgInfo, StudioMsgNPCInfo and TimeEggInfo decode nested data from the
 * same buffer as the enclosing message, so every read must keep the exact order the server writes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic;

namespace PrideLor.Client.Network.Studio 
{
    /// <summary>
    /// One NPC inside a studio: sex and skin bytes, a name and a set of appearance strings.
    /// StudioMsgInfo.DoDecode fills one of these for each NPC entry.
    /// </summary>
    public class StudioMsgNPCInfo
    {
        public byte m_nSexType;
        public byte m_nSkin;
        public string m_strName = string.Empty;
        public string m_strHeadwear = string.Empty;
        public string m_strHair = string.Empty;
        public string m_strFace = string.Empty;
        public string m_strShoulders = string.Empty;
        public string m_strGloves = string.Empty;
        public string m_strRighthand = string.Empty;
        public string m_strLefthand = string.Empty;
        public string m_strCloth = string.Empty;
        public string m_strShoes = string.Empty;
        public string m_strSuit = string.Empty;
        public string m_strLeg = string.Empty;

        /// <summary>
        /// Reads two bytes and then twelve strings through GetPerfixString, in a fixed order.
        /// Moving or dropping any line shifts every later field and every record decoded after this
        /// one from the same buffer.
        /// </summary>
        public void DoDecode(NetReadBuffer DataIn)
        {
            m_nSexType = DataIn.GetByte();
            m_nSkin = DataIn.GetByte();
            m_strName = DataIn.GetPerfixString();
            m_strHeadwear = DataIn.GetPerfixString();
            m_strHair = DataIn.GetPerfixString();
            m_strFace = DataIn.GetPerfixString();
            m_strShoulders = DataIn.GetPerfixString();
            m_strGloves = DataIn.GetPerfixString();
            m_strRighthand = DataIn.GetPerfixString();
            m_strLefthand = DataIn.GetPerfixString();
            m_strCloth = DataIn.GetPerfixString();
            m_strShoes = DataIn.GetPerfixString();
            m_strSuit = DataIn.GetPerfixString();
            m_strLeg = DataIn.GetPerfixString();
        }

        /// <summary>
        /// Builds a BriefAttr from the name, sex and skin only; none of the appearance strings are
        /// copied into it.
        /// </summary>
        public BriefAttr GetBriefAttr()
        {
            BriefAttr briefAttr = new BriefAttr();
            briefAttr.m_strRoleName = m_strName;
			// Only a byte equal to Sex_Type.Male gives true. Any other value, including an
			// unexpected one, is treated as not a boy.
			briefAttr.m_bIsBoy = (m_nSexType == (byte)Sex_Type.Male ? true : false);
            briefAttr.m_nSkinColor = m_nSkin;

            return briefAttr;
        }
    };

	/// <summary>
	/// Snapshot of a studio decoded from the enter-success message: header fields, owned
	/// backgrounds, owned group actions, guests and NPCs.
	/// </summary>
	public class StudioMsgInfo
	{
		//图片间Id
		public uint m_nStudioId;
		public byte m_nStudioType;
        public int m_nStudioTimeRemain;
        public ushort m_StudioCurtainID;
		public string m_strStudioName = string.Empty;
		public List<ushort> m_OwnedBg = new List<ushort>();
		public List<ushort> m_OwnedGroupAction = new List<ushort>();
		public List<StudioMsgPlayer> m_GuestList = new List<StudioMsgPlayer>();
        public List<StudioMsgNPCInfo> m_NPCList = new List<StudioMsgNPCInfo>();

		/// <summary>
		/// The wire order is id, name, type, remaining time, curtain id, so the name comes before
		/// the type even though the fields are declared the other way round.
		/// </summary>
		public void DoDecode(NetReadBuffer DataIn)
		{
			m_nStudioId = DataIn.GetUInt();
			m_strStudioName = DataIn.GetPerfixString();
            m_nStudioType = DataIn.GetByte();
            m_nStudioTimeRemain = DataIn.GetInt();
            m_StudioCurtainID = DataIn.GetUShort();

			// Each of the four lists starts with its own ushort count; a count of zero reads
			// nothing more for that list. Items are appended rather than the list being cleared,
			// so decoding twice into one instance would double the entries.
			ushort nArrayNum = DataIn.GetUShort();
			for (int i = 0; i < nArrayNum; i++)
			{
				ushort nItemValue = DataIn.GetUShort();
				m_OwnedBg.Add(nItemValue);
			}
			nArrayNum = DataIn.GetUShort();
			for (int i = 0; i < nArrayNum; i++)
			{
				ushort nItemValue = DataIn.GetUShort();
				m_OwnedGroupAction.Add(nItemValue);
			}
			nArrayNum = DataIn.GetUShort();
			for (int i = 0; i < nArrayNum; i++)
			{
				// Each guest decodes itself from the shared buffer, consuming its own bytes before
				// the next guest or the NPC count is read.
				StudioMsgPlayer player = new StudioMsgPlayer();
				player.DoDecode (DataIn);
				m_GuestList.Add (player);
			}

			// Positions are assigned only after all guests are read, and the first guest's host
			// flag decides the numbering. With three guests and a host first, positions become 0,
			// 1, 2; with a non-host first they become 1, 2, 3, leaving 0 unused. Index 0 is read
			// unconditionally, so this step depends on at least one guest being present.
			bool bHost = m_GuestList [0].m_bHost;
			for (int i = 0; i < m_GuestList.Count; i++) {
				if(bHost)
				{
					m_GuestList[i].m_nPos = (byte)(i);
				}
				else
				{
					m_GuestList[i].m_nPos = (byte)(i+1);
				}
			}

            // The NPC list is the last block on the wire and must be read after all guest records.
            nArrayNum = DataIn.GetUShort();
            for (int i = 0; i < nArrayNum; i++)
            {
                StudioMsgNPCInfo npcInfo = new StudioMsgNPCInfo();
                npcInfo.DoDecode(DataIn);
                m_NPCList.Add(npcInfo);
            }
		}
	}

	/// <summary>
	/// Request to create a studio; its only payload is one studio-type byte.
	/// </summary>
	public class GameMsg_C2S_CreateStudio : GameMsgBase
	{
        public byte m_nStudioType;

		public GameMsg_C2S_CreateStudio() : base(GameMsgType.MSG_C2S_CreateStudio) { }
		public override bool doEncode(NetWriteBuffer DataOut)
		{
            DataOut.PutByte(m_nStudioType);
            return true;
		}
	}

	/// <summary>
	/// Reply carrying a single error byte; the code gives it no meaning, that is left to whoever
	/// handles the message.
	/// </summary>
	public class GameMsg_S2C_CreateStudioFail : GameMsgBase
	{
		public byte m_ErrorType;

		public GameMsg_S2C_CreateStudioFail() : base(GameMsgType.MSG_S2C_CreateStudioFail) { }
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_ErrorType = DataIn.GetByte();
			return true;
		}

		/// <summary>
		/// Each call returns a new instance, so its fields and lists start from their initial
		/// values.
		/// </summary>
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_CreateStudioFail();
		}
	}

	/// <summary>
	/// Header-only request: doEncode writes no payload and reports success.
	/// </summary>
	public class GameMsg_C2S_CloseStudio : GameMsgBase
	{
		public GameMsg_C2S_CloseStudio() : base(GameMsgType.MSG_C2S_CloseStudio) { }
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			return true;
		}
	}
	
	public class GameMsg_S2C_CloseStudioFail : GameMsgBase
	{
		public byte m_ErrorType;
		
		public GameMsg_S2C_CloseStudioFail() : base(GameMsgType.MSG_S2C_CloseStudioFail) { }
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_ErrorType = DataIn.GetByte();
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_CloseStudioFail();
		}
	}

	/// <summary>
	/// Request to enter the player's own studio, identified only by a one-byte studio type.
	/// </summary>
	public class GameMsg_C2S_TryEnterMyStudio : GameMsgBase
	{
		public byte m_StudioType;
		public GameMsg_C2S_TryEnterMyStudio() : base(GameMsgType.MSG_C2S_TryEnterMyStudio) { }
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutByte(m_StudioType);
			return true;
		}
	}

	public class GameMsg_S2C_TryEnterMyStudioFail : GameMsgBase
	{
		public byte m_ErrorType;

		public GameMsg_S2C_TryEnterMyStudioFail() : base(GameMsgType.MSG_S2C_TryEnterMyStudioFail) { }
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_ErrorType = DataIn.GetByte();
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_TryEnterMyStudioFail();
		}
	}

	/// <summary>
	/// The whole body is delegated to StudioMsgInfo.DoDecode, and true is returned whatever that
	/// read.
	/// </summary>
	public class GameMsg_S2C_EnterStudioSuc : GameMsgBase
	{
		public StudioMsgInfo m_StudioMsgInfo = new StudioMsgInfo();
		
		public GameMsg_S2C_EnterStudioSuc() : base(GameMsgType.MSG_S2C_EnterStudioSuc) { }
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_StudioMsgInfo.DoDecode (DataIn);
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_EnterStudioSuc();
		}
	}

	/// <summary>
	/// Carries one guest record with the same layout as each entry of the guest list in
	/// StudioMsgInfo. Unlike that list, no position is assigned to the guest here.
	/// </summary>
	public class GameMsg_S2C_EnterStudioPlayer : GameMsgBase
	{
		public StudioMsgPlayer m_PlayerInfo = new StudioMsgPlayer();
		
		public GameMsg_S2C_EnterStudioPlayer() : base(GameMsgType.MSG_S2C_EnterStudioPlayer) { }
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_PlayerInfo.DoDecode (DataIn);
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_EnterStudioPlayer();
		}
	}

	/// <summary>
	/// Header-only request to leave the current studio.
	/// </summary>
	public class GameMsg_C2S_QuitStudio : GameMsgBase
	{
		public GameMsg_C2S_QuitStudio() : base(GameMsgType.MSG_C2S_QuitStudio) { }
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			return true;
		}
	}
	
	/// <summary>
	/// The success reply carries only a uint role id.
	/// </summary>
	public class GameMsg_S2C_QuitStudioSuc : GameMsgBase
	{
		public uint m_nRoleID;
		
		public GameMsg_S2C_QuitStudioSuc() : base(GameMsgType.MSG_S2C_QuitStudioSuc) { }
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_nRoleID = DataIn.GetUInt();
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_QuitStudioSuc();
		}
	}
	public class GameMsg_S2C_QuitStudioFail : GameMsgBase
	{
		public byte m_ErrorType;
		
		public GameMsg_S2C_QuitStudioFail() : base(GameMsgType.MSG_S2C_QuitStudioFail) { }
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_ErrorType = DataIn.GetByte();
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_QuitStudioFail();
		}
	}
	/// <summary>
	/// Carries the uint id of a player who left, with nothing else in the body.
	/// </summary>
	public class GameMsg_S2C_QuitStudioPlayer : GameMsgBase
	{
		public uint m_QuitPlayerId;
		
		public GameMsg_S2C_QuitStudioPlayer() : base(GameMsgType.MSG_S2C_QuitStudioPlayer) { }
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_QuitPlayerId = DataIn.GetUInt();
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_QuitStudioPlayer();
		}
	}

	public class GameMsg_C2S_InviteStudioPlayer : GameMsgBase
	{
		public byte mInviteType; // 0 ： 选中角色立刻邀请 1：游戏开始后邀请 2:特殊的透出邀请
		public List<uint> mInviteList = new List<uint>();

		public GameMsg_C2S_InviteStudioPlayer() : base(GameMsgType.MSG_C2S_InviteStudioPlayer) { }
		/// <summary>
		/// The count goes first as a ushort, then each id as a uint, and the invite type byte comes
		/// last. For example, the list {7, 9} with type 1 writes ushort 2, uint 7, uint 9, byte 1.
		/// The cast keeps only the low 16 bits of the count, so lists must stay below 65536 entries
		/// to match the ids that follow.
		/// </summary>
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutUShort((ushort)mInviteList.Count);
			for(int i = 0; i< mInviteList.Count; i++)
			{
				DataOut.PutUInt(mInviteList[i]);
			}
			DataOut.PutByte(mInviteType);
			return true;
		}
	}

	public class GameMsg_S2C_InviteStudioPlayerSuc : GameMsgBase
	{
		public GameMsg_S2C_InviteStudioPlayerSuc() : base(GameMsgType.MSG_S2C_InviteStudioPlayerSuc) { }
		public override bool doDecode(NetReadBuffer DataIn)
		{
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_InviteStudioPlayerSuc();
		}
	}

	public class GameMsg_S2C_InviteStudioPlayerFail : GameMsgBase
	{
		public byte m_ErrorType;
		
		public GameMsg_S2C_InviteStudioPlayerFail() : base(GameMsgType.MSG_S2C_InviteStudioPlayerFail) { }
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_ErrorType = DataIn.GetByte();
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_InviteStudioPlayerFail();
		}
	}

	/// <summary>
	/// Invitation notice: room id, room type byte, inviter id and inviter name, read in exactly
	/// that order.
	/// </summary>
	public class GameMsg_S2C_InviteeStudioNotice : GameMsgBase
	{
		public uint m_nRoomID;
		public byte m_RoomType;
		public uint m_nInviterId;
		public string m_strInviterName = string.Empty;
		
		public GameMsg_S2C_InviteeStudioNotice() : base(GameMsgType.MSG_S2C_InviteeStudioNotice) { }
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_nRoomID = DataIn.GetUInt();
			m_RoomType = DataIn.GetByte();
			m_nInviterId = DataIn.GetUInt();
			m_strInviterName = DataIn.GetPerfixString();
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_InviteeStudioNotice();
		}
	}
	public class GameMsg_C2S_InviteeStudioResponse : GameMsgBase
	{
		public bool m_bAccept;
		public uint m_nRoomID;
		
		public GameMsg_C2S_InviteeStudioResponse() : base(GameMsgType.MSG_C2S_InviteeStudioResponse) { }
		/// <summary>
		/// The accept flag is written before the room id; the reader must expect a bool followed by
		/// a uint.
		/// </summary>
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutBool(m_bAccept);
			DataOut.PutUInt(m_nRoomID);
			return true;
		}
	}

	public class GameMsg_S2C_InviteeStudioResponseFail : GameMsgBase
	{
		public byte m_ErrorType;
		
		public GameMsg_S2C_InviteeStudioResponseFail() : base(GameMsgType.MSG_S2C_InviteeStudioResponseFail) { }
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_ErrorType = DataIn.GetByte();
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_InviteeStudioResponseFail();
		}
	}

	/// <summary>
	/// Kick request naming the target by a uint role id; the success reply decodes a role id of the
	/// same width.
	/// </summary>
	public class GameMsg_C2S_StudioKickOutPlayer : GameMsgBase
	{
		public uint m_PlayerRoleId;
		
		public GameMsg_C2S_StudioKickOutPlayer() : base(GameMsgType.MSG_C2S_StudioKickOutPlayer) { }
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutUInt(m_PlayerRoleId);
			return true;
		}
	}

	public class GameMsg_S2C_StudioKickOutPlayerSuc : GameMsgBase
	{
		public uint m_PlayerRoleId;
		
		public GameMsg_S2C_StudioKickOutPlayerSuc() : base(GameMsgType.MSG_S2C_StudioKickOutPlayerSuc) { }
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_PlayerRoleId = DataIn.GetUInt();
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_StudioKickOutPlayerSuc();
		}
	}
	
	public class GameMsg_S2C_StudioKickOutPlayerFail : GameMsgBase
	{
		public byte m_ErrorType;
		
		public GameMsg_S2C_StudioKickOutPlayerFail() : base(GameMsgType.MSG_S2C_StudioKickOutPlayerFail) { }
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_ErrorType = DataIn.GetByte();
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_StudioKickOutPlayerFail();
		}
	}

	/// <summary>
	/// Sends one state byte. The Suc reply decodes the same single byte, and
	/// NotifyStudioPlayerState decodes a uint role id followed by a state byte.
	/// </summary>
	public class GameMsg_C2S_StudioChangePlayerState : GameMsgBase
	{
		public byte m_State;
		
		public GameMsg_C2S_StudioChangePlayerState() : base(GameMsgType.MSG_C2S_StudioChangePlayerState) { }
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutByte(m_State);
			return true;
		}
	}

	public class GameMsg_S2C_StudioChangePlayerStateSuc : GameMsgBase
	{
		public byte m_State;
		
		public GameMsg_S2C_StudioChangePlayerStateSuc() : base(GameMsgType.MSG_S2C_StudioChangePlayerStateSuc) { }
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_State = DataIn.GetByte();
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_StudioChangePlayerStateSuc();
		}
	}
	
	public class GameMsg_S2C_StudioChangePlayerStateFail : GameMsgBase
	{
		public byte m_ErrorType;
		
		public GameMsg_S2C_StudioChangePlayerStateFail() : base(GameMsgType.MSG_S2C_StudioChangePlayerStateFail) { }
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_ErrorType = DataIn.GetByte();
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_StudioChangePlayerStateFail();
		}
	}
	
	public class GameMsg_S2C_NotifyStudioPlayerState : GameMsgBase
	{
		public uint m_nRoleID;
		public byte m_nRoleState;
		
		public GameMsg_S2C_NotifyStudioPlayerState() : base(GameMsgType.MSG_S2C_NotifyStudioPlayerState) { }
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_nRoleID = DataIn.GetUInt();
			m_nRoleState = DataIn.GetByte();
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_NotifyStudioPlayerState();
		}
	}

	/// <summary>
	/// Its message type constant is MSG_C2S_ChangeStudioState, with the words in a different order
	/// from the class name, as with the Suc and Fail replies below.
	/// </summary>
	public class GameMsg_C2S_StudioChangeState : GameMsgBase
	{
		public byte m_StudioState;
		
		public GameMsg_C2S_StudioChangeState() : base(GameMsgType.MSG_C2S_ChangeStudioState) { }
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutByte(m_StudioState);
			return true;
		}
	}
	
	public class GameMsg_S2C_StudioChangeStateSuc : GameMsgBase
	{
		public byte m_StudioState;
		
		public GameMsg_S2C_StudioChangeStateSuc() : base(GameMsgType.MSG_S2C_ChangeStudioStateSuc) { }
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_StudioState = DataIn.GetByte();
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_StudioChangeStateSuc();
		}
	}
	
	public class GameMsg_S2C_StudioChangeStateFail : GameMsgBase
	{
		public byte m_ErrorType;
		
		public GameMsg_S2C_StudioChangeStateFail() : base(GameMsgType.MSG_S2C_ChangeStudioStateFail) { }
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_ErrorType = DataIn.GetByte();
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_StudioChangeStateFail();
		}
	}
	
	public class GameMsg_S2C_NotifyChangeStudioState : GameMsgBase
	{
		public byte m_StudioState;
		
		public GameMsg_S2C_NotifyChangeStudioState() : base(GameMsgType.MSG_S2C_NotifyChangeStudioState) { }
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_StudioState = DataIn.GetByte();
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_NotifyChangeStudioState();
		}
	}

	/// <summary>
	/// Movement change request; the id is one byte here, as in the Suc and Notify messages that
	/// decode it.
	/// </summary>
	public class GameMsg_C2S_ChangeMovement : GameMsgBase
	{
		public byte m_bMovementID;
		
		public GameMsg_C2S_ChangeMovement() : base(GameMsgType.MSG_C2S_ChangeMovement) { }
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutByte(m_bMovementID);
			return true;
		}
	}

	public class GameMsg_S2C_ChangeMovementSuc : GameMsgBase
	{
		public byte m_bMovementID;
		
		public GameMsg_S2C_ChangeMovementSuc() : base(GameMsgType.MSG_S2C_ChangeMovementSuc) { }
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_bMovementID = DataIn.GetByte();
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_ChangeMovementSuc();
		}
	}

	public class GameMsg_S2C_ChangeMovementFail : GameMsgBase
	{
		public byte m_ErrorType;
		
		public GameMsg_S2C_ChangeMovementFail() : base(GameMsgType.MSG_S2C_ChangeMovementFail) { }
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_ErrorType = DataIn.GetByte();
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_ChangeMovementFail();
		}
	}
	
	public class GameMsg_S2C_NotifyChangeMovement : GameMsgBase
	{
		public byte m_bMovementID;
		
		public GameMsg_S2C_NotifyChangeMovement() : base(GameMsgType.MSG_S2C_NotifyChangeMovement) { }
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_bMovementID = DataIn.GetByte();
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_NotifyChangeMovement();
		}
	}

	/// <summary>
	/// Request to change the studio curtain by index; the replies are ChangeCurtainSuc,
	/// ChangeCurtainFail and NotifyChangeCurtain.
	/// </summary>
	public class GameMsg_C2S_ChangeCurtain : GameMsgBase
	{
		public ushort m_CurtainIndex;
		
		public GameMsg_C2S_ChangeCurtain() : base(GameMsgType.MSG_C2S_ChangeCurtain) { }
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutUInt(m_CurtainIndex);
			return true;
		}
	}
	
	public class GameMsg_S2C_ChangeCurtainSuc : GameMsgBase
	{
		public byte m_CurtainIndex;
		
		public GameMsg_S2C_ChangeCurtainSuc() : base(GameMsgType.MSG_S2C_ChangeCurtainSuc) { }
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_CurtainIndex = DataIn.GetByte();
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_ChangeCurtainSuc();
		}
	}
	
	public class GameMsg_S2C_ChangeCurtainFail : GameMsgBase
	{
		public byte m_ErrorType;
		
		public GameMsg_S2C_ChangeCurtainFail() : base(GameMsgType.MSG_S2C_ChangeCurtainFail) { }
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_ErrorType = DataIn.GetByte();
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_ChangeCurtainFail();
		}
	}
	
	public class GameMsg_S2C_NotifyChangeCurtain : GameMsgBase
	{
		public byte m_CurtainIndex;
		
		public GameMsg_S2C_NotifyChangeCurtain() : base(GameMsgType.MSG_S2C_NotifyChangeCurtain) { }
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_CurtainIndex = DataIn.GetByte();
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_NotifyChangeCurtain();
		}
	}

	/// <summary>
	/// The notice reads an int time first and then a one-byte notify type; swapping the two reads
	/// would misparse both.
	/// </summary>
	public class GameMsg_S2C_NotifyStudioSoonClose : GameMsgBase
	{
        public int m_Time;
		public byte m_NotifyType;
		
		public GameMsg_S2C_NotifyStudioSoonClose() : base(GameMsgType.MSG_S2C_NotifyStudioSoonClose) { }
		public override bool doDecode(NetReadBuffer DataIn)
		{
            m_Time = DataIn.GetInt();
			m_NotifyType = DataIn.GetByte();
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_NotifyStudioSoonClose();
		}
	}

    /// <summary>
    /// Header-only request for the player's own studio info.
    /// </summary>
    public class GameMsg_C2S_GetMyStudioInfo : GameMsgBase
    {

		public GameMsg_C2S_GetMyStudioInfo() : base(GameMsgType.MSG_C2S_GetMyStudioInfo) { }
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			return true;
		}
	}

	public class GameMsg_S2C_GetMyStudioInfoSuc : GameMsgBase
	{
		public uint m_StudioID;
		public byte m_StudioThemeID;
		public int m_StudioRemainTime;
		
		public GameMsg_S2C_GetMyStudioInfoSuc() : base(GameMsgType.MSG_S2C_GetMyStudioInfoSuc) { }
		/// <summary>
		/// Reads a uint studio id, a byte theme id and an int remaining time, in that order.
		/// </summary>
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_StudioID = DataIn.GetUInt();
			m_StudioThemeID = DataIn.GetByte();
			m_StudioRemainTime = DataIn.GetInt();
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_GetMyStudioInfoSuc();
		}
	}

	public class GameMsg_S2C_GetMyStudioInfoFail : GameMsgBase
	{
		public byte m_ErrorType;
		
		public GameMsg_S2C_GetMyStudioInfoFail() : base(GameMsgType.MSG_S2C_GetMyStudioInfoFail) { }
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_ErrorType = DataIn.GetByte();
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_GetMyStudioInfoFail();
		}
	}

	/// <summary>
	/// Closing notice carrying one close-type byte.
	/// </summary>
	public class GameMsg_S2C_StudioClosedNotification : GameMsgBase
	{
		public byte m_CloseType;
		
		public GameMsg_S2C_StudioClosedNotification() : base(GameMsgType.MSG_S2C_StudioClosedNotification) { }
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_CloseType = DataIn.GetByte();
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_StudioClosedNotification();
		}
	}

	/// <summary>
	/// Header-only renewal request; the success reply returns a single int time value.
	/// </summary>
	public class GameMsg_C2S_StudioRenew : GameMsgBase
	{
		public GameMsg_C2S_StudioRenew() : base(GameMsgType.MSG_C2S_StudioRenew) { }
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			return true;
		}
	}
	public class GameMsg_S2C_StudioRenewSuc : GameMsgBase
	{
		public int m_Time;
		
		public GameMsg_S2C_StudioRenewSuc() : base(GameMsgType.MSG_S2C_StudioRenewSuc) { }
		public override bool doDecode(NetReadBuffer DataIn)
		{
            m_Time = DataIn.GetInt();
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_StudioRenewSuc();
		}
	}
	
	public class GameMsg_S2C_StudioRenewFail : GameMsgBase
	{
		public byte m_ErrorType;
		
		public GameMsg_S2C_StudioRenewFail() : base(GameMsgType.MSG_S2C_StudioRenewFail) { }
		public override bool doDecode(NetReadBuffer DataIn)
		{
			m_ErrorType = DataIn.GetByte();
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_StudioRenewFail();
		}
	}

	public class GameMsg_C2S_PressPhotoButtonAction : GameMsgBase
	{
		public GameMsg_C2S_PressPhotoButtonAction() : base(GameMsgType.MSG_C2S_PressPhotoButtonAction) { }
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			// Writes nothing of its own: both the body and the return value come from
			// GameMsgBase.doEncode.
			return base.doEncode (DataOut);
		}
	}
}

namespace PrideLor.Client.Network.TimeEgg 
{
	/// <summary>
	/// One time egg entry, decoded once per egg in GameMsg_S2C_SyncRoleTimeEggInfo.
	/// </summary>
	public class TimeEggInfo
	{
		public int m_bEggID;// 0~19
		public int m_AmusementSceneID;//活动场景ID
		public float m_EndTime;// 砸蛋结束时间服务器时间 ms
		public uint m_CoupleRoleID; // 情侣roleId，0表示没有结婚
		public string m_CoupleRoleName = string.Empty;
		/// <summary>
		/// The callback is not part of the wire data. doDecode never touches it, so it stays null
		/// until a caller assigns it.
		/// </summary>
		public TimeEggCallBK OnFinish = null;


		/// <summary>
		/// Reads three ints, a uint couple id and a name string, in that order.
		/// </summary>
		public void doDecode(NetReadBuffer DataIn)
		{
			m_bEggID = DataIn.GetInt ();
			m_AmusementSceneID = DataIn.GetInt ();
			// The end time arrives as an int and is stored in the float field through implicit
			// conversion.
			m_EndTime = DataIn.GetInt ();
			m_CoupleRoleID = DataIn.GetUInt();
			m_CoupleRoleName = DataIn.GetPerfixString();
		}
	}

	public class GameMsg_C2S_QueryTimeEggReward:GameMsgBase
	{
		public GameMsg_C2S_QueryTimeEggReward() : base(GameMsgType.MSG_C2S_QueryTimeEggReward) { }
		public override bool doEncode(NetWriteBuffer DataOut)
		{
			return true;
		}
	}

	/// <summary>
	/// Reward reply: two ushort-counted lists of RewardItemElem, then two int money values.
	/// </summary>
	public class GameMsg_S2C_QueryTimeEggReward:GameMsgBase
	{
		public int m_nMoney;
		public int m_nExtraMoney; //夫妻双倍
		public List<RewardItemElem> mListReward = new List<RewardItemElem>();
		public List<RewardItemElem> mExtraListReward = new List<RewardItemElem>();

		public GameMsg_S2C_QueryTimeEggReward() : base(GameMsgType.MSG_S2C_QueryTimeEggReward) { }
		public override bool doDecode(NetReadBuffer DataIn)
		{
			// The main reward list comes first and the extra list second; each element decodes
			// itself from the shared buffer.
			ushort count = DataIn.GetUShort ();
			for(int i=0;i<count;i++)
			{
				RewardItemElem temElem = new RewardItemElem();
				temElem.doDecode(DataIn);
				mListReward.Add(temElem);
			}

			count = DataIn.GetUShort ();
			for(int i=0;i<count;i++)
			{
				RewardItemElem temElem = new RewardItemElem();
				temElem.doDecode(DataIn);
				mExtraListReward.Add(temElem);
			}

			// The money values come last on the wire, after both reward lists have been consumed,
			// so they cannot be read before the lists.
			m_nMoney = DataIn.GetInt ();
			m_nExtraMoney = DataIn.GetInt ();
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_QueryTimeEggReward();
		}
	}


	public class GameMsg_S2C_SyncRoleTimeEggInfo : GameMsgBase
	{
		public ushort m_nCount; //不会大于20 
		public List<TimeEggInfo> m_TimeEggList = new List<TimeEggInfo>();
		public string m_strEggTitle = string.Empty; //砸蛋活动祝福语 
		public string m_strEggContent = string.Empty;//砸蛋活动祝福语 


		public GameMsg_S2C_SyncRoleTimeEggInfo() : base(GameMsgType.MSG_S2C_SyncRoleTimeEggInfo) { }
		public override bool doDecode(NetReadBuffer DataIn)
		{
			// The decoded count is kept in m_nCount and drives the loop. When the list starts
			// empty, m_nCount ends up equal to m_TimeEggList.Count.
			m_nCount = DataIn.GetUShort ();
			for (int i=0;i<m_nCount;++i)
			{
				TimeEggInfo eggInfo = new TimeEggInfo();
				eggInfo.doDecode (DataIn);
				m_TimeEggList.Add(eggInfo);
			}
			// The title and content strings follow the last egg entry, so they are read only after
			// every TimeEggInfo has been decoded.
			m_strEggTitle = DataIn.GetPerfixString();
			m_strEggContent = DataIn.GetPerfixString();
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_SyncRoleTimeEggInfo();
		}
	}
}
