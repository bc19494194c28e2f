/*
 * Decodes an unsigned short count followed by that many unsigned 32-bit friend IDs into
 * m_FriendIdList.
 */
namespace PrideLor.Client.Network.StarShow
{
	public class GameMsg_S2C_StarShow_GuestAllRes : GameMsgBase
	{
		public uint[] m_FriendIdList;
		public GameMsg_S2C_StarShow_GuestAllRes()
			: base(GameMsgType.MSG_S2C_StarShow_GuestAllRes)
		{
		}
		public override bool doDecode(NetReadBuffer DataIn)
		{
			// The count sizes the array once and the loop runs to its length. That length is at
			// most 65535, so the ushort counter cannot wrap.
			this.m_FriendIdList = new uint[(int)DataIn.GetUShort()];
			for (ushort i = 0; i < (ushort)this.m_FriendIdList.Length; i += 1)
			{
				this.m_FriendIdList[i] = DataIn.GetUInt();
			}
			return true;
		}
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_StarShow_GuestAllRes();
		}
	}
}
