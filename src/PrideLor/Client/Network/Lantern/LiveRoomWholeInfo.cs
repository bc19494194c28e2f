/*
 * Holds decoded live room data. LiveRoomWholeInfo carries the full room state with dancer,
 * operator and audience lists, LiveRoomBriefInfo is one entry of a room list, LiveRoomHotInfo
 * gives a role's place and hot value, and LiveRoomAuditionScoreInfo a role's place, score and tide
 * value. Each decodes its fields in a fixed order from the shared buffer. In the full room the
 * audience block is read only when the operator flag is set, and all three lists exist from
 * construction and are only appended to.
 */
using System.Collections.Generic;
using PrideLor.Client.Network.Room;
namespace PrideLor.Client.Network.Lantern
{
    public class LiveRoomWholeInfo
    {
        /// <summary>
        /// 房间编号
        /// </summary>
        public uint m_nRoomID = 0;

        /// <summary>
        ///房间名
        /// </summary>
        public string m_strRoomName = string.Empty;

        /// <summary>
        ///房间类型
        /// </summary>
        public byte m_RoomType = 3;

        /// <summary>
        ///房间状态
        /// </summary>
        public byte m_RoomStatus = 0;

        /// <summary>
        ///场景ID
        /// </summary>
        public byte m_nScene = 0;

        /// <summary>
        /// 歌曲ID
        /// </summary>
        public short m_nMusic = 0;

        /// <summary>
        /// 乐曲难度
        /// </summary>
        public byte m_nMode = 0;

        /// <summary>
        ///舞蹈难度
        /// </summary>
        public byte m_nLevel = 0;

        /// <summary>
        /// 是否开启投票
        /// </summary>
        public bool m_bOpenVote = false;

        /// <summary>
        /// 是否同步默认的服装
        /// </summary>
        public bool m_bUseDefaultCloth = false;

        /// <summary>
        /// 是否开启有奖赛规则
        /// </summary>
        public byte m_bSelfRoomType = 0;

        /// <summary>
        /// 房间玩家列表
        /// </summary>
        public List<PrideLor.Client.Network.Room.RoomPlayerInfo> m_lstDancer =  new List<PrideLor.Client.Network.Room.RoomPlayerInfo>();

        /// <summary>
        /// 房间运营
        /// </summary>
        public List<PrideLor.Client.Network.Room.RoomPlayerInfo> m_lstOperator = new List<PrideLor.Client.Network.Room.RoomPlayerInfo>();

        /// <summary>
        /// 房间观众列表
        /// </summary>
        public List<PrideLor.Client.Network.Room.RoomPlayerInfo> m_lstAudience = new List<PrideLor.Client.Network.Room.RoomPlayerInfo>();

        /// <summary>
        /// 本人是否房间运营(GM或去掉综艺加会长)
        /// </summary>
        public bool m_bIsOperator = false;        

       
        public LiveRoomWholeInfo()
        {
        }

        /// <summary>
        /// Reads eleven scalar room fields, then the dancer list, the operator list and the
        /// operator flag, and only if that flag is true, the audience list.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nRoomID = DataIn.GetUInt();
            m_strRoomName = DataIn.GetPerfixString();
            m_RoomType = DataIn.GetByte();
            m_RoomStatus = DataIn.GetByte();
            m_nScene = DataIn.GetByte();
            m_nMusic = DataIn.GetShort();
            m_nMode = DataIn.GetByte();
            m_nLevel = DataIn.GetByte();
            m_bOpenVote = DataIn.GetBool();
            m_bUseDefaultCloth = DataIn.GetBool();
            m_bSelfRoomType = DataIn.GetByte();

            ushort nRoleNum = DataIn.GetUShort();
            for (int i = 0; i < nRoleNum; ++i)
            {
                RoomPlayerInfo RoomPlayerInfo = new RoomPlayerInfo();
                RoomPlayerInfo.doDecode(DataIn);
                // Every dancer is marked not host, whatever doDecode set.
                RoomPlayerInfo.m_bIsHost = false;

                m_lstDancer.Add(RoomPlayerInfo);
            }

            ushort nOperatorNum = DataIn.GetUShort();
            for (int i = 0; i < nOperatorNum; ++i)
            {
                RoomPlayerInfo RoomPlayerInfo = new RoomPlayerInfo();
                RoomPlayerInfo.doDecode(DataIn);
                // Operators get a "GM:" prefix on the decoded name, so a decoded name X becomes
                // "GM:X".
                RoomPlayerInfo.m_strRoleName = "GM:" + RoomPlayerInfo.m_strRoleName;

                m_lstOperator.Add(RoomPlayerInfo);
            }

            // The flag is read after both lists and decides whether more data follows.
            m_bIsOperator = DataIn.GetBool();

            // When the flag is false the decoder stops here and m_lstAudience stays empty, so the
            // buffer is expected to hold no audience block in that case.
            if (m_bIsOperator == true)
            {
                ushort nAudienceNum = DataIn.GetUShort();
                for (int i = 0; i < nAudienceNum; ++i)
                {
                    // Audience entries arrive in the RoomAudienceInfo layout and are turned by
                    // Clone into RoomPlayerInfo, so all three lists share one element type.
                    PrideLor.Client.Network.Room.RoomAudienceInfo RoomPlayerInfo = new PrideLor.Client.Network.Room.RoomAudienceInfo();
                    RoomPlayerInfo.doDecode(DataIn);
                    PrideLor.Client.Network.Room.RoomPlayerInfo newPlayerInfo = null;
                    newPlayerInfo = RoomPlayerInfo.Clone();
                    // Like dancers, audience members are forced to non-host.
                    newPlayerInfo.m_bIsHost = false;
                    //观众ROLETYPE值为2，前端根据此值判断是否变颜色显示
                    newPlayerInfo.m_nRoleType = 2;

                    m_lstAudience.Add(newPlayerInfo);
              }
            } 
        }
    }

    /// <summary>
    /// One room entry in the live room list reply, decoded by GameMsg_S2C_GetLiveRoomListRes for
    /// each room on the page.
    /// </summary>
    public class LiveRoomBriefInfo
    {
        /// <summary>
        /// 房间编号
        /// </summary>
        public uint m_nRoomID = 0;

        /// <summary>
        /// 房间名
        /// </summary>
        public string m_nRoomName = string.Empty;

        /// <summary>
        /// 房间状态
        /// </summary>
        public byte m_RoomStatus = 0;

        /// <summary>
        /// 模式ID
        /// </summary>
        public byte m_nModeID = 3;

        /// <summary>
        /// 当前观众数量
        /// </summary>
        public ushort m_nAudienceCount = 0;

        /// <summary>
        /// 暂未分配的字段，现用于聊天室红包ID记录
        /// json格式，配置文档中已规定的内容以及开放的内容：
        /// "redStatus"为1，表示开启红包，红包ID:"m_nRedpackageID"
        /// </summary>
        public string m_strOtherContent = string.Empty;

        /// <summary>
        /// 玩家列表
        /// </summary>
        public List<string> m_szPlayerName = new List<string>();

        public LiveRoomBriefInfo()
        {
        }

        /// <summary>
        /// Reads the ID, name, status, mode, audience count and extra-content string, then a ushort
        /// count of player names.
        /// </summary>
        public void doDecode(NetReadBuffer DataIn)
        {
            m_nRoomID = DataIn.GetUInt();
            m_nRoomName = DataIn.GetPerfixString();
            m_RoomStatus = DataIn.GetByte();
            m_nModeID = DataIn.GetByte();
            m_nAudienceCount = DataIn.GetUShort();
            m_strOtherContent = DataIn.GetPerfixString();

            ushort nRoleNum = DataIn.GetUShort();
            for (int i = 0; i < nRoleNum; ++i)
            {
                // Only a name is sent for each player, so this entry carries no player IDs.
                m_szPlayerName.Add(DataIn.GetPerfixString());
            }
        }
    }

    /// <summary>
    /// Pairs a role's ID and name with its place and hot value; doDecode reads them in that order
    /// and always returns true.
    /// </summary>
    public class LiveRoomHotInfo
    {
        public uint m_RoleID;
        public string m_RoleName =string.Empty;
        public ushort m_Place;
        public uint m_Hot;

        public LiveRoomHotInfo() 
        {
        }

        public bool doDecode(NetReadBuffer DataIn)
        {
            m_RoleID = DataIn.GetUInt();  
            m_RoleName = DataIn.GetPerfixString();
            m_Place = DataIn.GetUShort();
            m_Hot = DataIn.GetUInt();

            return true;
        }
    }

    /// <summary>
    /// Same layout as LiveRoomHotInfo, with a score in place of the hot value and a trailing byte
    /// cast to LiveRoomAuditionScoreTide.
    /// </summary>
    public class LiveRoomAuditionScoreInfo
    {
        public uint m_RoleID;
        public string m_RoleName =string.Empty;
        public ushort m_Place;
        public uint m_Score;
        public LiveRoomAuditionScoreTide m_bTide;

        public LiveRoomAuditionScoreInfo() 
        {
        }

        public void doDecode(NetReadBuffer DataIn)
        {
            m_RoleID = DataIn.GetUInt();   
            m_RoleName = DataIn.GetPerfixString();
            m_Place = DataIn.GetUShort();
            m_Score = DataIn.GetUInt();
            // The byte is cast without a range check, so a value outside the enum's members is
            // kept as an unnamed enum value.
            m_bTide = (LiveRoomAuditionScoreTide)DataIn.GetByte();
        }
    }
}
