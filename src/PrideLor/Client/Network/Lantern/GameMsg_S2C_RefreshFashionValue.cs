/*
 * Decodes a fashion value refresh holding two unsigned 32-bit values, the common added amount then
 * the extra amount; a null buffer returns false.
 */
namespace PrideLor.Client.Network.Lantern
{
	// 刷新时尚值
	public class GameMsg_S2C_RefreshFashionValue : GameMsgBase
	{
		public GameMsg_S2C_RefreshFashionValue()
			: base(GameMsgType.MSG_S2C_RefreshFashionValue)
		{ }
		
		public uint  m_CommonAddFashion;
		public uint  m_ExtraAddValue;
		
		public override bool doDecode(NetReadBuffer DataIn)
		{
			if (DataIn != null)
			{
				m_CommonAddFashion = DataIn.GetUInt();
				m_ExtraAddValue = DataIn.GetUInt();
				return true;
			}
			return false;
		}
		
		static public GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_RefreshFashionValue();
		}
	}
}
