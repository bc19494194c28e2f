/*
 * Decodes the server reply as a one-byte result, a string read with GetPerfixString, then an
 * unsigned short count of unsigned 32-bit friend IDs stored in m_FriendArr. ToString summarises
 * all three.
 */
using PrideLor.Client.Common;

namespace PrideLor.Client.Network.StarShow
{
	public class GameMsg_S2C_StarShow_GetAnnRewardsRes : GameMsgBase
	{
		public StarShowGetAnnRewardsRes m_AnnRewardsRes;
		public string m_StrId;
		public uint[] m_FriendArr;
		public GameMsg_S2C_StarShow_GetAnnRewardsRes()
			: base(GameMsgType.MSG_S2C_StarShow_GetAnnRewardsRes)
		{
		}
		public override string ToString()
		{
			// Only the array length is printed, not the IDs, and a null array before decoding
			// shows as 0.
			return string.Concat(new object[]
			{
				"m_AnnRewardsRes:",
				this.m_AnnRewardsRes,
				",m_StrId:",
				this.m_StrId,
				",m_FriendArr:",
				(this.m_FriendArr == null) ? 0 : this.m_FriendArr.Length
			});
		}
		public override bool doDecode(NetReadBuffer DataIn)
		{
			this.m_AnnRewardsRes = (StarShowGetAnnRewardsRes)DataIn.GetByte();
			this.m_StrId = DataIn.GetPerfixString();
			ushort count = DataIn.GetUShort();
			// The array is sized from the count before any ID is read, so a count of 0 yields an
			// empty, non-null array.
			this.m_FriendArr = new uint[count];
			for (ushort i = 0; i < count; i += 1)
			{
				this.m_FriendArr[i] = DataIn.GetUInt();
			}
			return true;
		}
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_StarShow_GetAnnRewardsRes();
		}
	}
}
