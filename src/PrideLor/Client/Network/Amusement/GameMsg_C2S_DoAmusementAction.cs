/*
 * Sends an amusement action. doEncode writes the action type byte, then lets the matching param
 * object encode its own payload. Six action types carry a payload, and any other value sends the
 * type byte alone.
 */
namespace PrideLor.Client.Network.Amusement
{
	public class GameMsg_C2S_DoAmusementAction : GameMsgBase
	{
		public byte m_ActionType = 0;

		public AmusementActionParam m_Param = null;

		public GameMsg_C2S_DoAmusementAction()
			: base(GameMsgType.MSG_C2S_DoAmusementAction)
		{
		}

		override public bool doEncode(NetWriteBuffer DataOut)
		{
			DataOut.PutByte(m_ActionType);
			// m_Param must be the subclass that matches m_ActionType. A mismatched object throws
			// InvalidCastException at the cast, and a null one throws when DoEncode is called on
			// it.
			if ((int)ACTION_TYPE.POSE == m_ActionType)
			{
				AmusementActionParam_Pose paramPose = (AmusementActionParam_Pose)m_Param;
				paramPose.DoEncode(DataOut);
			}
			else if ((int)ACTION_TYPE.STOP_POSE == m_ActionType)
			{
				AmusementActionParam_StopPose paramStopPose = (AmusementActionParam_StopPose)m_Param;
				paramStopPose.DoEncode(DataOut);
			}
			else if ((int)ACTION_TYPE.USE_ITEM == m_ActionType)
			{
				AmusementActionParam_UseItem paramUseItem = (AmusementActionParam_UseItem)m_Param;
				paramUseItem.DoEncode(DataOut);
			}
			else if ((int)ACTION_TYPE.STOP_USE_ITEM == m_ActionType)
			{
				AmusementActionParam_StopUseItem paramStopUseItem = (AmusementActionParam_StopUseItem)m_Param;
				paramStopUseItem.DoEncode(DataOut);
			}
			else if ((int)ACTION_TYPE.INVITE == m_ActionType)
			{
				AmusementActionParam_Invite paramInvite = (AmusementActionParam_Invite)m_Param;
				paramInvite.DoEncode(DataOut);
			}
			else if ((int)ACTION_TYPE.RESPONSE == m_ActionType)
			{
				AmusementActionParam_Response paramResponse = (AmusementActionParam_Response)m_Param;
				paramResponse.DoEncode(DataOut);
			}
			return true;
		}
	}
}
