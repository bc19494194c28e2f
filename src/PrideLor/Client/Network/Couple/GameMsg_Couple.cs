/*
 * Defines the couple-relationship messages exchanged with the server. Client-to-server classes
 * write their request fields in doEncode. Server-to-client classes read their reply fields in
 * doDecode, and each offers a static CreateMsg that returns an empty instance to decode into.
 * Every message passes its GameMsgType value, cast to UInt16, to the GameMsgBase constructor.
 * CouplePlayerInfo and CoupleInfo decode nested structures from the same NetReadBuffer the caller
 * is reading, so the order of reads in each DoDecode must match the server's byte layout exactly.
 * CoupleApplyData and CoupleApplyResData have no codec and only hold values.
 */
using System;
using System.Net.Sockets;

using PrideLor.Client.Network;

namespace PrideLor.Client.Network.Couple
{
    /// <summary>
    /// Player appearance plus partner data, decoded from one block of a server message. m_nRoleSkin
    /// starts at 1 and the two packet buffers start null, and they keep those values until DoDecode
    /// assigns them.
    /// </summary>
    public class CouplePlayerInfo
    {
        public uint m_nRoleID;
		public string m_strRoleName = string.Empty;
        public byte m_nRoleSex;
        public byte m_nRoleSkin = 1;
		public NetReadBuffer m_ItemPacket;
		public NetReadBuffer m_GenePacket;
		public byte m_nDanceGroupPos;
		public string m_strDanceGroup = string.Empty;
		
		public CoupleInfo m_nCoupleInfo = new CoupleInfo();
		
        public CouplePlayerInfo()
        {
        }

        /// <summary>
        /// Reads in wire order: role id, name, sex, skin, group position and group name, then the
        /// nested CoupleInfo, then two byte blocks. Moving or dropping any read misaligns every
        /// read after it, including those the caller makes once this returns.
        /// </summary>
        public void DoDecode(NetReadBuffer DataIn)
        {
			m_nRoleID = DataIn.GetUInt();			
			m_strRoleName = DataIn.GetPerfixString();
			m_nRoleSex = DataIn.GetByte();
			m_nRoleSkin = DataIn.GetByte();
			m_nDanceGroupPos = DataIn.GetByte();
			m_strDanceGroup = DataIn.GetPerfixString();
			
			// CoupleInfo reads from the same buffer, so its fields must be consumed here, between
			// the group name and the item block, for the byte blocks to line up.
			m_nCoupleInfo.DoDecode(DataIn);

			// When GetFixLenBytes returns null, m_ItemPacket is left as it was, which on a fresh
			// instance means null. Code that reads the item data has to check for that.
			Byte[] tempPacket = DataIn.GetFixLenBytes();			
			if( tempPacket != null )
			{
				// Wrapping the bytes in their own NetReadBuffer lets the item data be decoded
				// later, with its own cursor, apart from the outer message.
				m_ItemPacket = new NetReadBuffer( tempPacket );
			}
			
			// The gene block follows straight after the item block and gets the same null check,
			// so m_GenePacket can be null even when m_ItemPacket is set.
			tempPacket = DataIn.GetFixLenBytes();			
			if( tempPacket != null )
			{
				m_GenePacket = new NetReadBuffer( tempPacket );
			}
        }
    }

    /// <summary>
    /// Partner record. m_HasMarried is not on the wire; DoDecode derives it from the wedding date.
    /// </summary>
    public class CoupleInfo
    {
        public uint m_CoupleRoleId;
		public string m_CoupleName = string.Empty;
		public bool m_HasMarried;
        public uint m_Intimacy;
        public byte m_CoupleTitle;
        public uint m_CoupleDate;
        public uint m_WeddingDate;
		public string m_LoveDeclaration = string.Empty;
		public uint m_nSmallRoleId;
		
        public CoupleInfo()
        {
        }

        /// <summary>
        /// Reads partner id, name, intimacy, couple date, wedding date, declaration and small role
        /// id, in that order, from the caller's buffer.
        /// </summary>
        public void DoDecode(NetReadBuffer DataIn)
        {
			m_CoupleRoleId = DataIn.GetUInt();
			m_CoupleName = DataIn.GetPerfixString();
			m_Intimacy = DataIn.GetUInt();
			m_CoupleDate = DataIn.GetUInt();
			m_WeddingDate = DataIn.GetUInt();
			// A nonzero wedding date counts as married: a value of 0 gives false, and any other
			// value, such as 1, gives true.
			if(m_WeddingDate > 0)
			{
            	m_HasMarried = true;
			}
			else
			{
				m_HasMarried = false;
			}
	    	m_LoveDeclaration = DataIn.GetPerfixString();
			m_nSmallRoleId = DataIn.GetUInt();
        }
    }

	/// <summary>
	/// Plain holder with no encode or decode of its own; callers set the fields directly.
	/// </summary>
	public class CoupleApplyData
	{
		public uint m_RoleId;
		public string m_RoleName = string.Empty;
	}
	
	/// <summary>
	/// Plain holder for an application's outcome, with no codec; callers fill the flags and the
	/// reason themselves.
	/// </summary>
	public class CoupleApplyResData
	{
		public bool m_IsResult;
		public uint m_RoleId;
		public string m_RoleName = string.Empty;
		public bool m_IsAgree;
		public string m_Reason = string.Empty;
	}
	
    /// <summary>
    /// Request messages like this one override only doEncode and have no CreateMsg, because the
    /// client builds and sends them rather than decoding them.
    /// </summary>
    public class GameMsg_C2S_SendCoupleApply : GameMsgBase
    {
		public uint m_TargetId;

		public GameMsg_C2S_SendCoupleApply()
            : base( (UInt16)GameMsgType.MSG_C2S_SendCoupleApply )
        {
        }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
			// The body is just the target's id, written as a uint.
			DataOut.PutUInt(m_TargetId);
            return true;
        }
    }
	
	/// <summary>
	/// Success reply with no body: the message type alone carries the result, so doDecode reads
	/// nothing and returns true.
	/// </summary>
	public class GameMsg_S2C_SendCoupleApplySuc : GameMsgBase
    {
        public GameMsg_S2C_SendCoupleApplySuc()
            : base( (UInt16)GameMsgType.MSG_S2C_SendCoupleApplySuc )
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }

        /// <summary>
        /// Returns a new empty instance, so each incoming message is decoded into its own object.
        /// </summary>
        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SendCoupleApplySuc();
        }
    }
	
	public class GameMsg_S2C_SendCoupleApplyFail : GameMsgBase
    {
		public byte m_ErrorType;
		public string m_Error = string.Empty;

        public GameMsg_S2C_SendCoupleApplyFail()
            : base( (UInt16)GameMsgType.MSG_S2C_SendCoupleApplyFail )
        {
        }

        /// <summary>
        /// Reads an error-code byte, then a prefixed error string.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
			m_ErrorType = DataIn.GetByte();
			m_Error = DataIn.GetPerfixString();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SendCoupleApplyFail();
        }
    }
	
	public class GameMsg_S2C_GetCoupleApply : GameMsgBase
    {
		public uint m_RoleId;
		public string m_RoleName = string.Empty;

        public GameMsg_S2C_GetCoupleApply()
            : base( (UInt16)GameMsgType.MSG_S2C_GetCoupleApply )
        {
        }

        /// <summary>
        /// Reads the applicant's id and then the applicant's name.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
			m_RoleId = DataIn.GetUInt();
			m_RoleName = DataIn.GetPerfixString();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetCoupleApply();
        }
    }
	
	public class GameMsg_C2S_AcceptCoupleApply : GameMsgBase
    {
		public uint m_RoleId;
        public GameMsg_C2S_AcceptCoupleApply()
            : base( (UInt16)GameMsgType.MSG_C2S_AcceptCoupleApply )
        {
        }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The body is only the id of the applicant being accepted.
            DataOut.PutUInt( m_RoleId );
            return true;
        }
    }
	
	public class GameMsg_S2C_AcceptCoupleRequestSuc : GameMsgBase
    {
		public uint m_RoleId;
		public string m_RoleName = string.Empty;
		public uint m_PairId;
		public uint m_CoupleDate;
		public uint m_nSmallRoleId;
		
        public GameMsg_S2C_AcceptCoupleRequestSuc()
            : base( (UInt16)GameMsgType.MSG_S2C_AcceptCoupleRequestSuc )
        {
        }

        /// <summary>
        /// The pair id comes first on the wire, ahead of the role id, even though the fields are
        /// declared in another order. The reads must follow the wire, not the declarations.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
			m_PairId = DataIn.GetUInt();
			m_RoleId = DataIn.GetUInt();
			m_RoleName = DataIn.GetPerfixString();
			m_CoupleDate = DataIn.GetUInt();
			m_nSmallRoleId = DataIn.GetUInt();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AcceptCoupleRequestSuc();
        }
    }
	
	public class GameMsg_S2C_AcceptCoupleRequestFail : GameMsgBase
    {
		public string m_strError = string.Empty;

        public GameMsg_S2C_AcceptCoupleRequestFail()
            : base( (UInt16)GameMsgType.MSG_S2C_AcceptCoupleRequestFail )
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
			m_strError = DataIn.GetPerfixString();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_AcceptCoupleRequestFail();
        }
    }
	
	public class GameMsg_C2S_RefuseCoupleApply : GameMsgBase
    {
		public uint m_RoleId;
		public string m_Reason = string.Empty;
        public GameMsg_C2S_RefuseCoupleApply()
            : base( (UInt16)GameMsgType.MSG_C2S_RefuseCoupleApply )
        {
        }
        /// <summary>
        /// Writes the applicant's role id, then the reason string.
        /// </summary>
        public override bool doEncode(NetWriteBuffer DataOut)
        {
        	DataOut.PutUInt(m_RoleId);
            DataOut.PutString(m_Reason);
            return true;
        }
    }
	
	public class GameMsg_S2C_GetCoupleReply : GameMsgBase
    {
		public uint m_PairId;
		public uint m_RoleId;
		public string m_RoleName = string.Empty;
		public uint m_CoupleDate;
		public bool m_Agree;
		public string m_Reason = string.Empty;
		public uint m_nSmallRoleId;
		
        public GameMsg_S2C_GetCoupleReply()
            : base( (UInt16)GameMsgType.MSG_S2C_GetCoupleReply )
        {
        }

        /// <summary>
        /// Matches AcceptCoupleRequestSuc up to the couple date, then adds the agree flag and the
        /// reason before the small role id. An acceptance and a refusal arrive in this same shape
        /// and are told apart by m_Agree.
        /// </summary>
        public override bool doDecode(NetReadBuffer DataIn)
        {
			m_PairId = DataIn.GetUInt();
			m_RoleId = DataIn.GetUInt();
			m_RoleName = DataIn.GetPerfixString();
			m_CoupleDate = DataIn.GetUInt();
			m_Agree = DataIn.GetBool();
        	m_Reason = DataIn.GetPerfixString();
			m_nSmallRoleId = DataIn.GetUInt();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_GetCoupleReply();
        }
    }
	
	public class GameMsg_C2S_RequestSeparate : GameMsgBase
    {
		public uint m_TargetId;

		public GameMsg_C2S_RequestSeparate()
            : base( (UInt16)GameMsgType.MSG_C2S_RequestSeparate )
        {
        }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
			// The body is the target's id alone, as with the apply and divorce requests.
			DataOut.PutUInt(m_TargetId);
            return true;
        }
    }
	
	public class GameMsg_S2C_RequestSeparateSuc : GameMsgBase
    {
        public GameMsg_S2C_RequestSeparateSuc()
            : base( (UInt16)GameMsgType.MSG_S2C_RequestSeparateSuc )
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestSeparateSuc();
        }
    }
	
	public class GameMsg_S2C_RequestSeparateFail : GameMsgBase
    {
		public string m_Error = string.Empty;

        public GameMsg_S2C_RequestSeparateFail()
            : base( (UInt16)GameMsgType.MSG_S2C_RequestSeparateFail )
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
			// The only field is the prefixed error text.
			m_Error = DataIn.GetPerfixString();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestSeparateFail();
        }
    }
	
	public class GameMsg_S2C_NotifyBeSeparated : GameMsgBase
    {
		public uint m_RoleId;
		public string m_RoleName = string.Empty;

        public GameMsg_S2C_NotifyBeSeparated()
            : base( (UInt16)GameMsgType.MSG_S2C_NotifyBeSeparated )
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
			// Id and then name of the other party, the same layout as GameMsg_S2C_GetCoupleApply.
			m_RoleId = DataIn.GetUInt();
			m_RoleName = DataIn.GetPerfixString();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NotifyBeSeparated();
        }
    }
	
	public class GameMsg_C2S_RequestDivorce : GameMsgBase
    {
		public uint m_TargetId;

		public GameMsg_C2S_RequestDivorce()
            : base( (UInt16)GameMsgType.MSG_C2S_RequestDivorce )
        {
        }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
			// The body is one uint target id.
			DataOut.PutUInt(m_TargetId);
            return true;
        }
    }
	
	public class GameMsg_S2C_RequestDivorceSuc : GameMsgBase
    {
		public uint m_bSmallRoleId;
        public GameMsg_S2C_RequestDivorceSuc()
            : base( (UInt16)GameMsgType.MSG_S2C_RequestDivorceSuc )
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
			// A single uint makes up the whole success body.
			m_bSmallRoleId = DataIn.GetUInt();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestDivorceSuc();
        }
    }
	
	public class GameMsg_S2C_RequestDivorceFail : GameMsgBase
    {
		public byte m_ErrorType;
		public string m_Error = string.Empty;

        public GameMsg_S2C_RequestDivorceFail()
            : base( (UInt16)GameMsgType.MSG_S2C_RequestDivorceFail )
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
			// Reads one error-type byte and nothing else.
			m_ErrorType = DataIn.GetByte();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_RequestDivorceFail();
        }
    }
	
	public class GameMsg_S2C_NotifyBeDivorced : GameMsgBase
    {
		public uint m_RoleId;
		public string m_RoleName = string.Empty;

        /// <summary>
        /// The message type passed here is MSG_S2C_NotifyDivorced; the payload is the other party's
        /// id, then name.
        /// </summary>
        public GameMsg_S2C_NotifyBeDivorced()
            : base( (UInt16)GameMsgType.MSG_S2C_NotifyDivorced )
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
			m_RoleId = DataIn.GetUInt();
			m_RoleName = DataIn.GetPerfixString();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NotifyBeDivorced();
        }
    }
	
	public class GameMsg_S2C_UpdateCoupleIntimacy : GameMsgBase
    {
		public uint m_NewIntimacy;	
	
        public GameMsg_S2C_UpdateCoupleIntimacy()
            : base( (UInt16)GameMsgType.MSG_S2C_UpdateCoupleIntimacy )
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
			// The body is one uint holding the new intimacy value.
			m_NewIntimacy = DataIn.GetUInt();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateCoupleIntimacy();
        }
    }
	
	public class GameMsg_S2C_UpdateCoupleTitle : GameMsgBase
    {
		public byte m_NewTitle;
		public uint m_NewIntimacy;

        public GameMsg_S2C_UpdateCoupleTitle()
            : base( (UInt16)GameMsgType.MSG_S2C_UpdateCoupleTitle )
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
			// The title byte comes first, then the intimacy uint, so one title change also
			// refreshes intimacy.
			m_NewTitle = DataIn.GetByte();
			m_NewIntimacy = DataIn.GetUInt();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateCoupleTitle();
        }
    }
	
	public class GameMsg_S2C_UpdateCoupleName : GameMsgBase
    {
		public string m_NewName = string.Empty;

        public GameMsg_S2C_UpdateCoupleName()
            : base( (UInt16)GameMsgType.MSG_S2C_UpdateCoupleName )
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
			// The body is only the new name, as a prefixed string.
			m_NewName = DataIn.GetPerfixString();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UpdateCoupleName();
        }
    }
	
	public class GameMsg_C2S_ChangeLoveDeclaration : GameMsgBase
    {
		public string m_NewDeclaration = string.Empty;
        public GameMsg_C2S_ChangeLoveDeclaration()
            : base( (UInt16)GameMsgType.MSG_C2S_ChangeLoveDeclaration )
        {
        }
        public override bool doEncode(NetWriteBuffer DataOut)
        {
            // The body is just the declaration text, written with PutString.
            DataOut.PutString(m_NewDeclaration);
            return true;
        }
    }
	
	public class GameMsg_S2C_ChangeLoveDeclarationSuc : GameMsgBase
    {
		public string m_NewDeclaration = string.Empty;
        public GameMsg_S2C_ChangeLoveDeclarationSuc()
            : base( (UInt16)GameMsgType.MSG_S2C_ChangeLoveDeclarationSuc )
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
			// The server echoes the accepted declaration back as a prefixed string.
			m_NewDeclaration = DataIn.GetPerfixString();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeLoveDeclarationSuc();
        }
    }
	
	public class GameMsg_S2C_ChangeLoveDeclarationFail : GameMsgBase
    {
		public string m_Error = string.Empty;

        public GameMsg_S2C_ChangeLoveDeclarationFail()
            : base( (UInt16)GameMsgType.MSG_S2C_ChangeLoveDeclarationFail )
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
			m_Error = DataIn.GetPerfixString();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_ChangeLoveDeclarationFail();
        }
    }
	
	public class GameMsg_S2C_NotifyChangeLoveDeclaration : GameMsgBase
    {
		public string m_NewDeclaration = string.Empty;
        public GameMsg_S2C_NotifyChangeLoveDeclaration()
            : base( (UInt16)GameMsgType.MSG_S2C_NotifyChangeLoveDeclaration )
        {
        }

        public override bool doDecode(NetReadBuffer DataIn)
        {
			// Same one-string body as the success reply, sent as a separate message type.
			m_NewDeclaration = DataIn.GetPerfixString();
            return true;
        }

        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_NotifyChangeLoveDeclaration();
        }
    }
}
