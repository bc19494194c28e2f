/*
 * Decodes a role sync message as a one-byte level followed by two unsigned 32-bit time values.
 */
namespace PrideLor.Client.Network.StarShow
{
	public class GameMsg_S2C_StarShow_SyncRoleData : GameMsgBase
	{
		public byte m_MyModelLevel;
		public uint m_ServerUnixTime;
		public uint m_nCanAwardTime;
		public GameMsg_S2C_StarShow_SyncRoleData()
			: base(GameMsgType.MSG_S2C_StarShow_SyncRoleData)
		{
		}
		public override bool doDecode(NetReadBuffer DataIn)
		{
			// The wire order is level, then m_nCanAwardTime, then m_ServerUnixTime, which differs
			// from the order the fields are declared in. Swapping the two reads would exchange the
			// times.
			this.m_MyModelLevel = DataIn.GetByte();
			this.m_nCanAwardTime = DataIn.GetUInt();
			this.m_ServerUnixTime = DataIn.GetUInt();
			return true;
		}
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_StarShow_SyncRoleData();
		}
	}
}
