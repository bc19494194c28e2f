/*
 * Decodes a single friend update by creating a StarShowFriendInfo and letting its doDecode read
 * the whole body. CreateMsg supplies the empty message instance.
 */
namespace PrideLor.Client.Network.StarShow
{
	public class GameMsg_S2C_StarShow_UpdateFriendData : GameMsgBase
	{
		public StarShowFriendInfo m_FriendInfo;
		public GameMsg_S2C_StarShow_UpdateFriendData()
			: base(GameMsgType.MSG_S2C_StarShow_UpdateFriendData)
		{
		}
		public override bool doDecode(NetReadBuffer DataIn)
		{
			this.m_FriendInfo = new StarShowFriendInfo();
			this.m_FriendInfo.doDecode(DataIn);
			return true;
		}
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_StarShow_UpdateFriendData();
		}
	}
}
