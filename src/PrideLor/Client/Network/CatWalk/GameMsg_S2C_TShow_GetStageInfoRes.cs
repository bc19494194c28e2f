/*
 * Decodes the stage info reply in order: period byte, stage byte cast to ETShowStage, then next
 * stage time and current time as unsigned ints. The enter reply also carries these four fields.
 */
namespace PrideLor.Client.Network.CatWalk
{
	public class GameMsg_S2C_TShow_GetStageInfoRes : GameMsgBase
	{
		// 当前当前赛季的第几期
		public byte m_nPeriod;
		
		// t台秀赛季阶段
		public Client.Common.ETShowStage m_eStage;
		
		// 下一阶段开始的时间
		public uint m_nNextStageTime;
		
		// 当前时间
		public uint m_nNow;

		public GameMsg_S2C_TShow_GetStageInfoRes()
			: base(GameMsgType.MSG_S2C_TShow_GetStageInfoRes)
		{
		}
		
		override public bool doDecode(NetReadBuffer DataIn)
		{
			m_nPeriod = DataIn.GetByte();
			m_eStage = (Client.Common.ETShowStage)(DataIn.GetByte());
			m_nNextStageTime = DataIn.GetUInt();
			
			m_nNow = DataIn.GetUInt();
			return true;
		}
		
		public static GameMsgBase CreateMsg()
		{
			return new GameMsg_S2C_TShow_GetStageInfoRes();
		}
	}
}
