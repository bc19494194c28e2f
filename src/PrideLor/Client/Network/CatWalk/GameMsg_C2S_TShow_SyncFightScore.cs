/*
 * Reports this client's popularity figures for a fight room. The room ID goes out as a uint, then
 * the multiplier and the additional value as one byte each, so each is limited to 0–255.
 */
namespace PrideLor.Client.Network.CatWalk
{
    /// <summary>
    /// 同步自己的火爆度
    /// 此消息是一次性的，既：只能发送一次，之后不能发送
    /// 玩家火爆度目前只受玩家礼物收集数量影响，不受最终比赛成绩影响
    /// 默认值都是1  1 * 1
    /// </summary>
    public class GameMsg_C2S_TShow_SyncFightScore : GameMsgBase
    {
        /// <summary>
        /// The fight room that the reported score applies to; it is written first.
        /// </summary>
        public uint m_nFightRoomID;

        /// <summary>
        /// 火爆度倍数
        /// </summary>
        public byte	 m_nTimes;

        /// <summary>
        /// 附加的误差值
        /// </summary>
        public byte	 m_nAdditional;

        public GameMsg_C2S_TShow_SyncFightScore()
            : base(GameMsgType.MSG_C2S_TShow_SyncFightScore)
        { }

        public override bool doEncode(NetWriteBuffer DataOut)
        {
            DataOut.PutUInt(m_nFightRoomID);
            DataOut.PutByte(m_nTimes);
            DataOut.PutByte(m_nAdditional);
            return true;
        }
    }
}
