/*
 * Implements the tourist-reward exchange. Two client requests carry no body, because their
 * doEncode writes nothing and reports success, so only the message type identifies them. Two
 * server replies each decode a counted list of RewardItemElem followed by two int amounts. The
 * success reply has an extra result byte in front, so the two layouts differ only by that leading
 * byte.
 */
using System.Collections.Generic;
using PrideLor.Client.Network;
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.Visitor
{
	// GameMsg_C2S_GuestSignInfo is the one in PrideLor.Client.Network.Login.

	public class GameMsg_C2S_RequestTouristReward : GameMsgBase {

		
		public GameMsg_C2S_RequestTouristReward() : base(GameMsgType.MSG_C2S_RequestTouristReward)
		{
		}

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			return true;
		}
	}

	public class GameMsg_C2S_TouristRewardInfo : GameMsgBase {

		
		public GameMsg_C2S_TouristRewardInfo() : base(GameMsgType.MSG_C2S_TouristRewardInfo)
		{
		}

		public override bool doEncode(NetWriteBuffer DataOut)
		{
			return true;
		}
	}

	public class GameMsg_S2C_GetTouristRewardSuc : GameMsgBase {

		public byte m_ResultType;
		public List<RewardItemElem> m_Rewards = new List<RewardItemElem>();
		public int m_Money;
		public int m_BindMB;
		
		public GameMsg_S2C_GetTouristRewardSuc() : base(GameMsgType.MSG_S2C_GetTouristRewardSuc)
		{
		}

		/// <summary>
		/// A null buffer skips all reads, so the message keeps its defaults (result 0, empty list,
		/// zero amounts) and still returns true.
		/// </summary>
		public override bool doDecode(NetReadBuffer DataIn)
		{
			if (DataIn != null)
			{				
				m_ResultType = DataIn.GetByte();
				// The ushort count caps the list at 65535 items; each RewardItemElem consumes its
				// own bytes from the same buffer, so m_Money is read only after the last item.
				ushort nCount = DataIn.GetUShort();
				for (int i = 0; i < nCount; ++i)
				{
					RewardItemElem item = new RewardItemElem();
					item.doDecode(DataIn);
					// Items are appended to the list created with the message, and it is not
					// cleared, so decoding one instance twice doubles the rewards.
					this.m_Rewards.Add(item);
				}
				m_Money = DataIn.GetInt();
				m_BindMB = DataIn.GetInt();
			}
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_GetTouristRewardSuc();
		}
	}

	public class GameMsg_S2C_TouristRewardInfo : GameMsgBase {

		public List<RewardItemElem> m_Rewards = new List<RewardItemElem>();
		public int m_Money;
		public int m_BindMB;
		
		public GameMsg_S2C_TouristRewardInfo() : base(GameMsgType.MSG_S2C_TouristRewardInfoSuc)
		{
		}

		/// <summary>
		/// Same layout as GameMsg_S2C_GetTouristRewardSuc without the leading result byte; the same
		/// null-buffer default and append behaviour apply.
		/// </summary>
		public override bool doDecode(NetReadBuffer DataIn)
		{
			if (DataIn != null)
			{
				ushort nCount = DataIn.GetUShort();
				for (int i = 0; i < nCount; ++i)
				{
					RewardItemElem item = new RewardItemElem();
					item.doDecode(DataIn);
					this.m_Rewards.Add(item);
				}
				m_Money = DataIn.GetInt();
				m_BindMB = DataIn.GetInt();
			}
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_TouristRewardInfo();
		}
	}
}
