/*
 * Decodes fashion values for requested players: a 16-bit count followed by that many
 * PlayerFashionValue records, each decoding itself from the buffer; a null buffer returns false.
 */
using System.Collections.Generic;

namespace PrideLor.Client.Network.Lantern
{
	//获取玩家时尚值信息
	public class GameMsg_S2C_RequestPlayerFashionResult : GameMsgBase
	{
		public GameMsg_S2C_RequestPlayerFashionResult()
			: base(GameMsgType.MSG_S2C_RequestPlayerFashionResult)
		{}

		public List<PlayerFashionValue> m_ListPlayerFashionValue = new List<PlayerFashionValue>();

		public override bool doDecode(NetReadBuffer DataIn)
		{
			if (DataIn != null)
			{
				// With a count of zero the list stays empty and decoding still returns true.
				ushort nCount = DataIn.GetUShort();
				for (int i = 0; i < nCount; ++i)
				{
					PlayerFashionValue playerFashion = new PlayerFashionValue();
					playerFashion.DoDecode(DataIn);
					m_ListPlayerFashionValue.Add(playerFashion);
				}

				return true;
			}
			return false;
		}

		static public GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_RequestPlayerFashionResult();
		}
	}

}
