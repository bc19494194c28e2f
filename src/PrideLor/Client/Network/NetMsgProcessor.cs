/*
 * Pairs a game message type with the processor that handles it, and defines the base code for each
 * message category. Every category constant has a low byte of zero, so each category is told apart
 * by its high byte, from 0x00 for system up to 0x2D. The pair class only holds values through
 * getter and setter methods; nothing in this file dispatches messages.
 */
namespace PrideLor.Client.Network
{
    /// <summary>
    /// Holds one binding from a message type to a processor. Both parts can be replaced after
    /// construction through the setters.
    /// </summary>
    public class NetMsgProcessorPair
    {
        NetMsgProcessor m_processor;
        GameMsgType m_uMsgType;

        public NetMsgProcessorPair(GameMsgType MsgType, NetMsgProcessor processor)
        {
            m_uMsgType = MsgType;
            m_processor = processor;
        }

        public NetMsgProcessor getProcessor() { return m_processor; }
        public void setProcessor(NetMsgProcessor value) { m_processor = value; }

        public GameMsgType getMsgType() { return m_uMsgType; }
        public void setMsgType(GameMsgType value) { m_uMsgType = value; }
    }

    /// <summary>
    /// The class has no access modifier, so it is internal and these constants can only be reached
    /// from inside this assembly.
    /// </summary>
    class NetMsgTypeDef
    {
        /// <summary>
        /// System is the only category whose high byte is zero.
        /// </summary>
        public const ushort MSG_TYPE_SYSTEM = 0;
        public const ushort MSG_TYPE_ACCOUNT = 0x0100;	// 账号
        public const ushort MSG_TYPE_LOGIN = 0x0200;	// 登录
        public const ushort MSG_TYPE_CHAT = 0x0300;		// 聊天
        public const ushort MSG_TYPE_SERVER = 0x0400;	// 服务器
        public const ushort MSG_TYPE_PLAYER = 0x0500;	// 玩家
        public const ushort MSG_TYPE_QUEST = 0x0600;	// 任务
        public const ushort MSG_TYPE_EXCHANGE = 0x0800;	// 交易
        public const ushort MSG_TYPE_FRIEND = 0x0900;	// 好友
        public const ushort MSG_TYPE_FAMILY = 0x1000;	// 家族
        /// <summary>
        /// The values are hexadecimal, so family at 0x1000 directly follows 0x0F00. Not every high
        /// byte is used: 0x0700, 0x0A00 through 0x0F00, 0x1100, 0x1E00 and 0x2800 have no category
        /// here.
        /// </summary>
        public const ushort MSG_TYPE_MAIL = 0x1200;// 邮件
        public const ushort MSG_TYPE_MALL = 0x1300;// 商城和之前的积分兑换新消息
        public const ushort MSG_TYPE_ROOM = 0x1400;// 房间
        public const ushort MSG_TYPE_COUPLE = 0x1500;//情侣系统
        public const ushort MSG_TYPE_RANKING = 0x1600;// 排行榜
        public const ushort MSG_TYPE_ACHIEVEMENT = 0x1700;// 成就系统
        public const ushort MSG_TYPE_VIP = 0x1800;// VIP 系统
        public const ushort MSG_TYPE_CHECKIN = 0x1900;// 签到系统
        public const ushort MSG_TYPE_ACTIVITY = 0x1A00;// 活动系统
        public const ushort MSG_TYPE_DANCEGROUP = 0x1B00;// 舞团系统
        public const ushort MSG_TYPE_STUDIO = 0x1C00;// 工作室系统
        public const ushort MSG_TYPE_AMUSEMENT = 0x1D00;// 游乐城系统
        public const ushort MSG_TYPE_PLATFORMPRIVILEGE = 0x1F00;// QQ等平台特权信息同步
        public const ushort MSG_TYPE_LANTERN = 0x2000;// 花灯节
        public const ushort MSG_TYPE_NOTIFICATION = 0x2100;// 活动公告系统
        public const ushort MSG_TYPE_MONTHCARD = 0x2200;// 舞V
        public const ushort MSG_TYPE_ACTIVENESS = 0x2300;	// 团结度消息
        public const ushort MSG_TYPE_PET = 0x2400; // 宠物
        public const ushort MSG_TYPE_MEDAL = 0x2500; // 勋章
        public const ushort MSG_TYPE_HANDBOOK = 0x2600; // 图鉴
        public const ushort MSG_TYPE_VEHICLE = 0x2700; // 座驾
        public const ushort MSG_TYPE_FAIRYLAND = 0x2900;
        public const ushort MSG_TYPE_NEWROOM = 0x2A00; // 新游戏房间
        public const ushort MSG_TYPE_NEWROOMBROADCAST = 0x2B00;	// 广播
        public const ushort MSG_TYPE_CATWALK = 0x2C00; // 花样秀场
        public const ushort MSG_TYPE_STARSHOW = 0x2D00;	// 星秀场
    }
}
