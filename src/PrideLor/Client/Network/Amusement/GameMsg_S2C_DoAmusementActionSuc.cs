/*
 * Decodes the server's answer to an amusement action. The first byte selects the param subclass,
 * which reads its own payload and is then stored in m_Param. Besides the pose, item, request and
 * response actions, the same byte is also tested against the time-egg values of
 * AmusementActionType. CreateMsg gives the dispatcher a new instance per message.
 */
namespace PrideLor.Client.Network.Amusement
{
	public class GameMsg_S2C_DoAmusementActionSuc : GameMsgBase
	{
		public byte m_ActionType = 0;

		public AmusementActionParam m_Param = null;

		public GameMsg_S2C_DoAmusementActionSuc()
			: base(GameMsgType.MSG_S2C_DoAmusementActionSuc)
		{
		}
		
		override public  bool doDecode(NetReadBuffer DataIn)
		{
			m_ActionType = DataIn.GetByte();
			if ((int)ACTION_TYPE.POSE == m_ActionType)
			{
				AmusementActionParam_Pose paramPose = new AmusementActionParam_Pose();
				paramPose.DoDecode(DataIn);
				m_Param = paramPose;
			}
			else if ((int)ACTION_TYPE.STOP_POSE == m_ActionType)
			{
				AmusementActionParam_StopPose paramStopPose = new AmusementActionParam_StopPose();
				paramStopPose.DoDecode(DataIn);
				m_Param = paramStopPose;
			}
			else if ((int)ACTION_TYPE.USE_ITEM == m_ActionType)
			{
				AmusementActionParam_UseItem paramUseItem = new AmusementActionParam_UseItem();
				paramUseItem.DoDecode(DataIn);
				m_Param = paramUseItem;
			}
			else if ((int)ACTION_TYPE.STOP_USE_ITEM == m_ActionType)
			{
				AmusementActionParam_StopUseItem paramStopUseItem = new AmusementActionParam_StopUseItem();
				paramStopUseItem.DoDecode(DataIn);
				m_Param = paramStopUseItem;
			}
			else if ((int)ACTION_TYPE.GET_REQUEST == m_ActionType)
			{
				AmusementActionParam_GetRequest paramGetRequest = new AmusementActionParam_GetRequest();
				paramGetRequest.DoDecode(DataIn);
				m_Param = paramGetRequest;
			}
			else if ((int)ACTION_TYPE.RESPONSE == m_ActionType)
			{
				AmusementActionParam_Response paramResponse = new AmusementActionParam_Response();
				paramResponse.DoDecode(DataIn);
				m_Param = paramResponse;
			}
			else if ((int)AmusementActionType.CommitTimeEggInfo == m_ActionType)
			{
				m_Param = new AmusementActionParam_CommitTimeEggInfo();
				m_Param.DoDecode(DataIn);
			}
			else if ((int)AmusementActionType.CreateEgg == m_ActionType)
			{
				m_Param = new AmusementActionParam_CreateEgg();
				m_Param.DoDecode(DataIn);
			}
			else if ((int)AmusementActionType.OpenTimeEgg == m_ActionType)
			{
				m_Param = new AmusementActionParam_OpenTimeEgg();
				m_Param.DoDecode(DataIn);
			}
			else if ((int)AmusementActionType.GetTimeEggGiftList == m_ActionType)
			{
				m_Param = new AmusementActionParam_GetTimeEggGiftList();
				m_Param.DoDecode(DataIn);
			}
			// An unmatched action type leaves m_Param null and skips its payload, but the method
			// still returns true, so handlers must check for null.
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_DoAmusementActionSuc();
		}		
	}
}
