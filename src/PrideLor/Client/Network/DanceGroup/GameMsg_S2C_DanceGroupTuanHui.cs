/*
 * Decodes the results of selecting, unlocking and saving a dance group badge or effect. Each
 * doDecode reads a ushort error code first and then that message's own fields in a fixed order.
 * The select result carries a variable-length list of id and state pairs; the other two carry
 * fixed scalars.
 */
namespace PrideLor.Client.Network.DanceGroup
{
    using System.Collections.Generic;
    using Network;

    /**
     * @brief 选择团徽、团效结果
     */
    public class GameMsg_S2C_SelectDanceGroupTuanhuiResult : GameMsgBase
    {
        public ushort m_nErrorCode;

        /// <summary>
        /// Parallel to m_stateList: the id at index i goes with the state at the same index, and
        /// both lists always grow together.
        /// </summary>
        public List<ushort> m_idList = new List<ushort>(); //团徽、效果id列表
        public List<bool> m_stateList = new List<bool>();
        //团徽、效果选择状态

        /// <summary>
        /// 构造函数
        /// </summary>
        public GameMsg_S2C_SelectDanceGroupTuanhuiResult()
            : base(GameMsgType.MSG_S2C_SelectDanceGroupTuanhuiResult)
        {
        }

        /// <summary>
        /// 数据解码
        /// </summary>
        /// <param name="DataIn"></param>
        /// <returns></returns>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorCode = DataIn.GetUShort();
            ushort count = DataIn.GetUShort();
            // Each entry is an id immediately followed by its flag, not all ids and then all
            // flags. Example: count 2 reads id, bool, id, bool.
            for (int i = 0; i < count; ++i)
            {
                m_idList.Add(DataIn.GetUShort());
                m_stateList.Add(DataIn.GetBool());
            }
            return true;
        }

        /// <summary>
        /// 构造消息体
        /// </summary>
        /// <returns></returns>
        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SelectDanceGroupTuanhuiResult();
        }
    }

    /**
     * @brief 解锁舞团时辉团徽、团效返回
     */
    public class GameMsg_S2C_UnlockDanceGroupTuanhuiResult : GameMsgBase
    {
        public ushort m_nErrorCode;
        public ushort m_nLockId; //团徽ID
        public ushort m_nType = 1; //选择类型

        /// <summary>
        /// 构造函数
        /// </summary>
        public GameMsg_S2C_UnlockDanceGroupTuanhuiResult()
            : base(GameMsgType.MSG_S2C_UnlockDanceGroupTuanhuiResult)
        {
        }

        /// <summary>
        /// 数据解码
        /// </summary>
        /// <param name="DataIn"></param>
        /// <returns></returns>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            m_nErrorCode = DataIn.GetUShort();
            // The type is read before the lock id, even though the fields are declared the other
            // way round.
            m_nType = DataIn.GetUShort();
            m_nLockId = DataIn.GetUShort();
            return true;
        }

        /// <summary>
        /// 构造消息体
        /// </summary>
        /// <returns></returns>
        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_UnlockDanceGroupTuanhuiResult();
        }
    }

    /**
     * @brief 保存舞团团徽、团效返回
     */
    public class GameMsg_S2C_SaveDanceGroupTuanhuiResult : GameMsgBase
    {
        public ushort m_nErrorCode;
        /// <summary>
        /// Read as a uint, unlike the ushort badge and effect ids that follow it.
        /// </summary>
        public uint m_nRoleId; //舞团ID
        public ushort m_nBadge; //使用的团徽
        public ushort m_nEffect; //使用的团效

        /// <summary>
        /// 构造函数
        /// </summary>
        public GameMsg_S2C_SaveDanceGroupTuanhuiResult()
            : base(GameMsgType.MSG_S2C_ChangeDanceGroupBadgeOrEffectResultNew)
        {
        }

        /// <summary>
        /// 数据解码
        /// </summary>
        /// <param name="DataIn"></param>
        /// <returns></returns>
        public override bool doDecode(NetReadBuffer DataIn)
        {
            // Bound to MSG_S2C_ChangeDanceGroupBadgeOrEffectResultNew. The layout is error code,
            // id, badge, effect.
            m_nErrorCode = DataIn.GetUShort();
            m_nRoleId = DataIn.GetUInt();
            m_nBadge = DataIn.GetUShort();
            m_nEffect = DataIn.GetUShort();
            return true;
        }

        /// <summary>
        /// 构造消息体
        /// </summary>
        /// <returns></returns>
        static public GameMsgBase CreateMsg()
        {
            return new GameMsg_S2C_SaveDanceGroupTuanhuiResult();
        }
    }
}
