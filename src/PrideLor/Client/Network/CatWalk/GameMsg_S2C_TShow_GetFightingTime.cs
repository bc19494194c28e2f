/*
 * Reply carrying one unsigned int, m_nTime, read by doDecode. CreateMsg returns the empty instance
 * for the dispatcher to fill.
 */
namespace PrideLor.Client.Network.CatWalk
{
	public class GameMsg_S2C_TShow_GetFightingTime : GameMsgBase
	{
		public uint m_nTime;

		public GameMsg_S2C_TShow_GetFightingTime()
			:base(GameMsgType.MSG_S2C_TShow_GetFightingTimeRes)
		{

		}

		override public  bool doDecode(NetReadBuffer DataIn)
		{
			m_nTime = DataIn.GetUInt();
			return true;
		}

		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_TShow_GetFightingTime();
		}
	}
}
