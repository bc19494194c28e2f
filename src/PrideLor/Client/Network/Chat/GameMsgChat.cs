/*
 * Builds outgoing chat requests and parses the server's chat-related messages: public and private
 * chat, auto-speech timing and results, a chat history request, and chat skin changes and status
 * sync. Encoders write fields in a fixed order into a NetWriteBuffer, and decoders read that same
 * order from a NetReadBuffer. Boolean options travel as bits of a single byte: they are combined
 * with OR when sending and tested with AND when receiving. Each server-to-client class supplies a
 * static CreateMsg factory that hides the base one.
 */
using System;
using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Chat
{
	public class GameMsg_C2S_Chat : GameMsgBase
	{
		public UInt32 m_nReceiverRoleID= 0;
		public Byte m_nChannel= 0;
		public String m_strText= string.Empty;
		public bool m_bIsVoice = false;
		public bool m_bIsAutoSpeech = false;
		/// <summary>
		/// Private, so it can be set only through SetInfo. It feeds the large-emotion bit of the
		/// request flag.
		/// </summary>
		bool m_IsLargeEmotion = false;
		
		public GameMsg_C2S_Chat() : 
				base(GameMsgType.MSG_C2S_CHAT)
		{
			
		}

        /// <summary>
        /// Sets five of the fields in one call. m_bIsAutoSpeech is not among them, so this method
        /// leaves it unchanged.
        /// </summary>
        public void SetInfo(UInt32 nRecvID, byte nChannel,string str,bool nIsVoice,bool isLargeEmotion)
        {
			m_nReceiverRoleID = nRecvID;
			m_nChannel = nChannel;
			m_strText = str;
			m_bIsVoice = nIsVoice;
			m_IsLargeEmotion = isLargeEmotion;
        }
		
		/// <summary>
		/// Encodes the message to the dataLib buffer.
		/// </summary>
		/// <returns>True if succeeded.</returns>
		/// <param name="DataOut">the resulting NetWriteBuffer/</param>
		public override Boolean doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutUInt(m_nReceiverRoleID);
			DataOut.PutByte(m_nChannel);
			DataOut.PutString(m_strText);
			// The fourth and last field is one byte holding all the request flags.
			DataOut.PutByte((Byte)GetRequestFlag());
			return true;
		}

		/// <summary>
		/// Each true option contributes its enum bit, and each false option contributes 0. For
		/// example, voice = true, auto speech = false and large emotion = true yields
		/// CHAT_REQUEST_ISVOICE | CHAT_REQUEST_LARGEEMOTION.
		/// </summary>
		private ChatRequestFlag GetRequestFlag()
		{
			return (ChatRequestFlag)(Byte)(( m_bIsVoice ? (Byte)ChatRequestFlag.CHAT_REQUEST_ISVOICE : (Byte)0) |
					(m_bIsAutoSpeech ? (Byte)ChatRequestFlag.CHAT_REQUEST_ISAUTOSPEECH : (Byte)0) |
					(m_IsLargeEmotion ? (Byte)ChatRequestFlag.CHAT_REQUEST_LARGEEMOTION : (Byte)0));
		}
	}
	public class GameMsg_S2C_Chat : GameMsgBase
	{
		public String m_strSenderName;
		public UInt32 m_nSenderRoleID = 0;
		public Sex_Type m_nSenderSex;
		public bool m_IsSenderVIP = false;
		public UInt16 m_nSenderVIPLevel = 0;
		public UInt16 m_nSenderHonorId = 0;
		public Int16 m_nSenderSkinId = 0;
		public ChatChannel m_nChannel;
		public String m_strText;
		public UInt32 m_nTitleID = 0;
		public bool m_bIsVoice = false;
		public bool m_IsDanceGroupAnnouncement = false;
		
		public GameMsg_S2C_Chat() : 
				base(GameMsgType.MSG_S2C_CHAT)
		{
		}
		
		/// <summary>
		/// Decodes the message from the dataLib buffer. 
		/// </summary>
		/// <returns>True if succeeded.</returns>
		/// <param name="DataIn">the NetReadBuffer</param>
		public override Boolean doDecode(NetReadBuffer DataIn)
		{
			// When DataIn is null, nothing is read but the method still returns true, and the
			// fields keep their defaults.
			if(DataIn != null)
			{
				m_strSenderName = DataIn.GetPerfixString();
				m_nSenderRoleID = DataIn.GetUInt();
				m_nSenderSex =(Sex_Type)DataIn.GetByte();
				m_IsSenderVIP = DataIn.GetBool();
				m_nSenderVIPLevel = DataIn.GetUShort();
				m_nSenderHonorId = DataIn.GetUShort();
				m_nSenderSkinId = DataIn.GetShort();
				m_nChannel =(ChatChannel)DataIn.GetByte();
				m_strText = DataIn.GetPerfixString();
				// The final byte holds receive flags, which ParseFlag splits into the two bool
				// fields.
				ParseFlag((ChatReceiveFlag)DataIn.GetByte());
			}
			
			return true;
		}

		/// <summary>
		/// Masks each known bit and compares the result with that bit. Any other bits in the byte
		/// are ignored.
		/// </summary>
		private void ParseFlag(ChatReceiveFlag flag)
		{
			m_bIsVoice = ((Byte)flag & (Byte)ChatReceiveFlag.CHAT_RECEIVE_ISVOICE) == (Byte)ChatReceiveFlag.CHAT_RECEIVE_ISVOICE;
			m_IsDanceGroupAnnouncement = ((Byte)flag & (Byte)ChatReceiveFlag.CHAT_RECEIVE_DANCEGROUP_ANNOUNCEMENT) == (Byte)ChatReceiveFlag.CHAT_RECEIVE_DANCEGROUP_ANNOUNCEMENT;
		}

		new public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_Chat();
		}
	}
	
	/// <summary>
	/// 收到私聊自己的消息
	/// </summary>
	public class GameMsg_S2C_Chat_Private2Self : GameMsgBase
	{
		public ChatPrivate2SelfRes m_Res;//失败原因
		public String m_StrReceirveName;//对应的私聊对象的名字
		public UInt32 m_nReceiverRoleId = 0;
		public Sex_Type m_ReceiverSex;
		public bool m_ReceiverIsVIP = false;
		/// <summary>
		/// Unlike the VIP level in GameMsg_S2C_Chat, which is a UInt16, this one is read as a
		/// signed Int16.
		/// </summary>
		public Int16 m_nReceiverVIPLevel = 0;
		public Int16 m_nReceiverTitleID = 0;
		public String m_StrText;
		public bool m_IsVoiceChat = false;
		
		public GameMsg_S2C_Chat_Private2Self() : 
				base(GameMsgType.MSG_S2C_CHAT_PRIVTOSELF)
		{
		}
		
		/// <summary>
		/// Decodes the message from the dataLib buffer. 
		/// </summary>
		/// <returns>True if succeeded.</returns>
		/// <param name="DataIn">the NetReadBuffer</param>
		public override Boolean doDecode(NetReadBuffer DataIn)
		{
			// Returns false when DataIn is null, whereas GameMsg_S2C_Chat returns true in the same
			// case.
			if(DataIn != null)
			{
				m_Res = (ChatPrivate2SelfRes)DataIn.GetByte();
				m_StrReceirveName = DataIn.GetPerfixString();
				m_nReceiverRoleId = DataIn.GetUInt();
				m_ReceiverSex = (Sex_Type)DataIn.GetByte();
				m_ReceiverIsVIP = DataIn.GetBool();
				m_nReceiverVIPLevel = DataIn.GetShort();
				m_nReceiverTitleID = DataIn.GetShort();
				m_StrText = DataIn.GetPerfixString();
				m_IsVoiceChat = DataIn.GetBool();
				return true;
			}
			return false;
		}
		
		new public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_Chat_Private2Self();
		}
	}
	
	/// <summary>
	/// 服务器通知聊天自动发送信息
	/// </summary>
	public class GameMsg_S2C_SyncAutoChatInfo : GameMsgBase
	{
		/// <summary>
		/// Two floats read in the order send space, then done space. The units are not fixed by
		/// this file.
		/// </summary>
		public float m_nAutoSpeechSendSpace = 0;
		public float m_nAutoSpeechDoneSpace = 0;
		public GameMsg_S2C_SyncAutoChatInfo()
			: base(GameMsgType.MSG_S2C_SyncAutoChatInfo)
		{
		}

		/// <summary>
		/// Decodes the message from the dataLib buffer. 
		/// </summary>
		/// <returns>True if succeeded.</returns>
		/// <param name="DataIn">the NetReadBuffer</param>
		public override Boolean doDecode(NetReadBuffer DataIn)
		{
			m_nAutoSpeechSendSpace = DataIn.GetFloat();
			m_nAutoSpeechDoneSpace = DataIn.GetFloat();
			return true;
		}
		new public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_SyncAutoChatInfo();
		}
	}

	/// <summary>
	/// 聊天自动发送结果
	/// </summary>
	public class GameMsg_S2C_AutoSpeechResponse : GameMsgBase
	{
		public bool m_bSendSuc = false;
		public GameMsg_S2C_AutoSpeechResponse() :
				base(GameMsgType.MSG_S2C_AutoChatResponse)
		{
		}

		/// <summary>
		/// Decodes the message from the dataLib buffer. 
		/// </summary>
		/// <returns>True if succeeded.</returns>
		/// <param name="DataIn">the NetReadBuffer</param>
		public override Boolean doDecode(NetReadBuffer DataIn)
		{
			m_bSendSuc = DataIn.GetBool();
			return true;
		}
		new public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_AutoSpeechResponse();
		}
	}
	public class GameMsg_C2S_GroupDanceChatHistory : GameMsgBase
	{
		public GameMsg_C2S_GroupDanceChatHistory()
			: base(GameMsgType.MSG_C2S_GroupDanceChatHistory)
		{
		}
		/// <summary>
		/// Encodes the message to the dataLib buffer.
		/// </summary>
		/// <returns>True if succeeded.</returns>
		/// <param name="DataOut">the resulting NetWriteBuffer/</param>
		public override Boolean doEncode(NetWriteBuffer DataOut)
		{
			return true;
		}
	}

	/// <summary>
	/// 请求更换聊天皮肤
	/// </summary>
	public class GameMsg_C2S_ChangeChatSkin : GameMsgBase
	{
		public ChatChannel m_nChannel;
		public Int16 m_nSkinId;

		public GameMsg_C2S_ChangeChatSkin()
			: base(GameMsgType.MSG_C2S_ChangeChatSkin)
		{
		}

		public override Boolean doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutByte((byte)m_nChannel);
			DataOut.PutShort(m_nSkinId);
			return true;
		}
	}
	public class GameMsg_S2C_ChangeChatSkin : GameMsgBase
	{
		public ChatChangeSkinRes m_nRes;
		public ChatChannel m_nChannel;
		public Int16 m_nSkinId;
		public GameMsg_S2C_ChangeChatSkin()
			: base(GameMsgType.MSG_S2C_ChangeChatSkin)
		{
		}

		/// <summary>
		/// Decodes the message from the dataLib buffer. 
		/// </summary>
		/// <returns>True if succeeded.</returns>
		/// <param name="DataIn">the NetReadBuffer</param>
		public override Boolean doDecode(NetReadBuffer DataIn)
		{
			m_nRes = (ChatChangeSkinRes)DataIn.GetByte();
			m_nChannel = (ChatChannel)DataIn.GetByte();
			m_nSkinId = DataIn.GetShort();
			return true;
		}
		new public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_ChangeChatSkin();
		}
	}

	/// <summary>
	/// 聊天皮肤皮肤状态同步
	/// </summary>
	public class GameMsg_S2C_SyncChatSkinStatus : GameMsgBase
	{
		/// <summary>
		/// Stays null when the message carries no entries, so readers must check for null before
		/// using it.
		/// </summary>
		public Dictionary<Int16, ChatSkinStatus> m_StatusDic;

		public GameMsg_S2C_SyncChatSkinStatus()
			: base(GameMsgType.MSG_S2C_SyncChatSkinStatus)
		{
		}

		/// <summary>
		/// Decodes the message from the dataLib buffer. 
		/// </summary>
		/// <returns>True if succeeded.</returns>
		/// <param name="DataIn">the NetReadBuffer</param>
		public override Boolean doDecode(NetReadBuffer DataIn)
		{
			// Reads pairs of a short skin ID and a byte status. When an ID repeats, the first
			// status is kept. For example, the pairs (3, A) and (3, B) produce {3: A}. The second
			// pair is still read, so the buffer position stays correct.
			Int16 nSkinId = 0;
			ChatSkinStatus nSkinStatus = ChatSkinStatus.None;
			UInt16 nListCount = DataIn.GetUShort();
			if (nListCount > 0)
			{
				m_StatusDic = new Dictionary<Int16, ChatSkinStatus>();
				for (int i = 0; i < nListCount; ++i)
				{
					nSkinId = DataIn.GetShort();
					nSkinStatus = (ChatSkinStatus)DataIn.GetByte();
					if (!m_StatusDic.ContainsKey(nSkinId))
						m_StatusDic.Add(nSkinId, nSkinStatus);
				}
			}
			return true;
		}
		new public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_SyncChatSkinStatus();
		}
	}
}
