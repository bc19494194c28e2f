/*
 * Decodes the old-player fashion notice as one unsigned 32-bit value; a null buffer returns false
 * with the value left at zero.
 */
namespace PrideLor.Client.Network.Lantern
{
	// 通知老玩家时尚值
	public class GameMsg_S2C_OldPlayerFashionTips : GameMsgBase
	{
		public GameMsg_S2C_OldPlayerFashionTips()
			: base(GameMsgType.MSG_S2C_OldPlayerFashionTips)
		{ }
		
		public uint m_FashionValue;
        
        public override bool doDecode(NetReadBuffer DataIn)
        {
            if (DataIn != null)
            {
                m_FashionValue = DataIn.GetUInt();
                return true;
            }
            return false;
        }
		
		static public GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_OldPlayerFashionTips();
		}
	}
}
