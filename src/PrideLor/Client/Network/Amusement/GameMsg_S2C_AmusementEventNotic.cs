/*
 * Decodes a server event notice. The first byte picks which AmusementEventParam subclass to build,
 * and that object reads the rest of the payload itself before it is stored in m_Param. CreateMsg
 * supplies a fresh instance for each incoming message.
 */
namespace PrideLor.Client.Network.Amusement
{
	public class GameMsg_S2C_AmusementEventNotic : GameMsgBase
	{
		public byte m_EventID = 0;

		public AmusementEventParam m_Param = null;
		
		
		public GameMsg_S2C_AmusementEventNotic()
			: base(GameMsgType.MSG_S2C_AmusementEventNotic)
		{
		}

		override public  bool doDecode(NetReadBuffer DataIn)
		{
			this.m_EventID = DataIn.GetByte();
			// An event ID that matches none of the four branches leaves m_Param null and its
			// remaining bytes unread, yet decoding still reports success.
			if ((int)GAME_EVENT.EXCAIBUR == m_EventID)
			{
				AmusementEventParam_MerryGoRound param = new AmusementEventParam_MerryGoRound();
				param.DoDecode(DataIn);
				m_Param = param;
			}
			else if ((int)GAME_EVENT.DANCE_EVENT == m_EventID)
			{
				AmusementEventParam_ExtraExp param = new AmusementEventParam_ExtraExp();
				param.DoDecode(DataIn);
				m_Param = param;
			}
			else if ((int)GAME_EVENT.SWING == m_EventID)
			{
				AmusementEventParam_PushSwing param = new AmusementEventParam_PushSwing();
				param.DoDecode(DataIn);
				m_Param = param;
			}
			else if ((int)GAME_EVENT.UNDERSEA_BOAT == m_EventID)
			{
				AmusementEventParam_UnderseaBoat param = new AmusementEventParam_UnderseaBoat();
				param.DoDecode(DataIn);
				m_Param = param;
			}

			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_AmusementEventNotic();
		}
	}
}
