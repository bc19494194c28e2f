/*
 * Keeps title state up to date from three server messages bound in RegistNetMessage. Title sync
 * adds or removes a title on the main player. A change result sets the main player's current title
 * when it succeeded, and a sync to others sets the shown title of a player in the current room.
 * Each handler reads shared state (CommonLogicData.MainPlayer or RoomData) at the moment the
 * message arrives.
 */
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Player;

namespace PrideLor.Client.Logic.Title
{
    /// <summary>
    /// Keeps the titles of the own role (and the shown title of room players) as the server
    /// reports them.
    /// </summary>
    public class TitleLogic : BaseLogic
    {
        public TitleLogic(NetMsgObserver netObserver)
            : base(netObserver)
        {
        }

        public static TitleLogic CreateLogic(NetMsgObserver netObserver)
        {
            return new TitleLogic(netObserver);
        }

        public override void RegistNetMessage()
        {
            base.RegistNetMessage();
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncTitleInfo, OnSyncTitleInfo);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_ChangeTitleResult, OnChangeTitleResult);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SyncTitleToOthers, OnSyncTitleToOthers);
        }

        private void OnSyncTitleInfo(GameMsgBase msg)
        {
            GameMsg_S2C_SyncTitleInfo info = msg as GameMsg_S2C_SyncTitleInfo;
            PlayerBase player = CommonLogicData.MainPlayer;
            // Before the main player exists, title syncs are dropped, not queued.
            if (info == null || player == null)
            {
                return;
            }
            // A duration of 0 means removal: title 5 with duration 0 calls RemoveTitle(5), while
            // the same title with a duration of 3600 calls AddTitle(5, 3600).
            if (info.m_nDurationTime == 0)
            {
                player.RoleTitleSystem.RemoveTitle(info.m_nTitleID);
            }
            else
            {
                player.RoleTitleSystem.AddTitle(info.m_nTitleID, info.m_nDurationTime);
            }
        }

        private void OnChangeTitleResult(GameMsgBase msg)
        {
            GameMsg_S2C_ChangeTitleResult result = msg as GameMsg_S2C_ChangeTitleResult;
            PlayerBase player = CommonLogicData.MainPlayer;
            // Only error code 0 changes the current title; any other code leaves it as it was.
            if (result != null && player != null && result.m_ErrorCode == 0)
            {
                player.RoleTitleSystem.CurrentTitle = result.m_TitleID;
            }
        }

        private void OnSyncTitleToOthers(GameMsgBase msg)
        {
            GameMsg_S2C_SyncTitleToOthers info = msg as GameMsg_S2C_SyncTitleToOthers;
            if (info == null)
            {
                return;
            }
            // The role is looked up among the current room's players; a role not in the room is
            // skipped.
            PlayerBase player = RoomData.GetRoomPlayerByID(info.m_nRoleID);
            if (player != null)
            {
                player.RoleTitleSystem.CurrentTitle = info.m_nTitleID;
            }
        }
    }
}
