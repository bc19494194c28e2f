/*
 * Decodes lantern shop data in two count-prefixed sections: first the guide-show indexes as
 * unsigned 32-bit values, then the shop items, each decoded by LanternShopItemInfo.
 */
using System;
using System.Collections.Generic;
namespace PrideLor.Client.Network.Lantern
{
	public class GameMsg_S2C_GetLanternInfoResult : GameMsgBase
	{
		public GameMsg_S2C_GetLanternInfoResult()
			:base (GameMsgType.MSG_S2C_GetLanternShopInfoResult)
		{
		}

		public List<UInt32> m_GuideShowIndex;
		public List<LanternShopItemInfo> m_ListShopInfo = new List<LanternShopItemInfo>();
		
		public override bool doDecode(NetReadBuffer DataIn)
		{
			UInt16 usCount = DataIn.GetUShort();
			// m_GuideShowIndex is created here rather than at declaration, so it stays null until
			// doDecode runs.
			m_GuideShowIndex = new List<UInt32>();
			for (int index=0;index<usCount;++index)
			{
				m_GuideShowIndex.Add(DataIn.GetUInt());
			}
			
			// usCount is reused for the second section's count, read right after the last index.
			usCount = DataIn.GetUShort();
			for (int index=0;index<usCount;++index)
			{
				LanternShopItemInfo shopItmInfo = new LanternShopItemInfo();
				shopItmInfo.DoDecode(DataIn);
				m_ListShopInfo.Add(shopItmInfo);
			}
			
			return true;
		}	
		
		static public GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_GetLanternInfoResult();
		}
	}
}
