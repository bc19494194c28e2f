/*
 * Receives two flags, m_MoneyIsFree then m_BindMBIsFree, in that wire order. Both start false, and
 * CreateMsg makes a new instance per message.
 */
namespace PrideLor.Client.Network.CatTreasure
{
	public class GameMsg_S2C_FreeCallRefresh : GameMsgBase
	{
		public bool m_MoneyIsFree = false;
		
		public bool m_BindMBIsFree = false;
		
		
		public GameMsg_S2C_FreeCallRefresh()
			: base(GameMsgType.MSG_S2C_FreeCallRefresh)
		{
		}
		
		override public  bool doDecode(NetReadBuffer DataIn)
		{
			m_MoneyIsFree = DataIn.GetBool();
			m_BindMBIsFree = DataIn.GetBool();

			return true;
		}
		
		public static GameMsgBase  CreateMsg()
		{
			return new GameMsg_S2C_FreeCallRefresh();
		}
	}
}
