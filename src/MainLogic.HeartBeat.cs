using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Chat;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Network.Room;

/// <summary>
/// The heart-beat match: the teams after the partner choice, the teams' sweet values, and the
/// friendship made with the partner.
/// </summary>
public partial class MainLogic : NetMonoBehaviour
{
    /// <summary>
    /// Each dancer the server named joins its team; the match scene then moves the teams.
    /// </summary>
    private void OnSetHeartBeatTeam(GameMsgBase msg)
    {
        GameMsg_S2C_EndToSelectPartner res = msg as GameMsg_S2C_EndToSelectPartner;
        if (res != null)
        {
            foreach (KeyValuePair<uint, byte> pair in res.m_RoleTeams)
            {
                RoomPlayer dancer = RoomData.GetRoomDancerById(pair.Key);
                if (dancer != null)
                {
                    dancer.HBTeam = (HeartBeatTeam)pair.Value;
                }
            }
        }
    }

    private void OnSetHeartBeatMark(GameMsgBase msg)
    {
        GameMsg_S2C_UpdateHeartBeatMark res = msg as GameMsg_S2C_UpdateHeartBeatMark;
        if (res != null)
        {
            RoomData.SyncHeartBeatMark(res.m_listMark);
        }
    }

    private void OnHeartBeatMakeFriend(GameMsgBase msg)
    {
        GameMsg_S2C_HeartBeatMakeFriend res = msg as GameMsg_S2C_HeartBeatMakeFriend;
        if (res != null)
        {
            ChatData.AddChatHint(ChatChannel.Current, SystemTips.GetTipsContent("HeartBeat_MakeFriend", string.Empty, res.m_strRoleName));
        }
    }
}
