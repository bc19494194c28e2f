/*
 * Decodes a quick-finish failure, reading one unsigned 32-bit error code; unlike the room failure
 * messages, this one returns false on a null buffer.
 */
using System;

namespace PrideLor.Client.Network.Lantern
{
	public class GameMsg_S2C_QuickFinishParcloseFail : GameMsgBase
	{
		public GameMsg_S2C_QuickFinishParcloseFail()
			: base(GameMsgType.MSG_S2C_QuickFinishParcloseFail)
		{
			
		}
		
		public UInt32 m_nError;
		
		
		public override bool doDecode(NetReadBuffer DataIn)
		{
			if (DataIn != null)
			{
				m_nError = DataIn.GetUInt();
				
				return true;
			}
			return false;
		}
		
		static public GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_QuickFinishParcloseFail();
		}
	}
}
