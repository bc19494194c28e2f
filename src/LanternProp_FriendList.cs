/*
 * Builds the friend-invite list of the lantern prop panel. It turns the player's couple into a
 * FriendInfo, either taken from the friend map or built from the couple data. The current stage
 * then decides what is shown: only the couple when the stage targets couples, eligible friends
 * while help chances remain, or just a no-chance message. Rows come from a reused item cache. The
 * method then sets the title and resets the scroll panel to the new contents.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Network.Couple;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic;
using static PrideLor.Client.Data.StaticData;

public class LanternProp_FriendList : MonoBehaviour {

    [SerializeField]
    LanternPropUI_Control m_Control;
    [SerializeField]
    UIDraggablePanel m_ParentPanel;
    [SerializeField]
    GameObject m_Prefab;
    [SerializeField]
    UISimpleGrid m_FriendGrid;
    [SerializeField]
    UILabel m_LabelInviteChance;
    [SerializeField]
    UILabel m_LblInviteTitle;
    private DragpanelItemCache<LanternProp_FriendItem> m_ItemCache;

    public void InitFriendList() {
        FriendInfo coupleAsFriend = null;
        bool isCoupleNotFriend = false;

        string title = SystemTips.GetTipsContent("Lantern_InviteFriendTitle");

        // The cache is created on the first call and kept for later rebuilds. ResetCache runs
        // before any OccupyItem so each rebuild starts from the cache's reset state.
        if (m_ItemCache == null) {
            m_ItemCache = new DragpanelItemCache<LanternProp_FriendItem>(
                m_Prefab,
                m_FriendGrid);
        }

        m_ItemCache.ResetCache();

        // A built FriendInfo carries only the id, name and sex. That is why the row is told
        // isCoupleNotFriend and hides the level.
        if (CoupleData.m_HasCouple) {
            var couple = CoupleData.m_MyCoupleInfo;
            if (couple != null) {
                var friends = FriendData.m_FriendMap;
                if (friends != null && friends.ContainsKey(couple.m_CoupleRoleId)) {
                    coupleAsFriend = friends[couple.m_CoupleRoleId];
                } else {
                    isCoupleNotFriend = true;
                    coupleAsFriend = new FriendInfo();
                    coupleAsFriend.m_nRoleID = couple.m_CoupleRoleId;
                    coupleAsFriend.m_strRoleName = couple.m_CoupleName;
                    coupleAsFriend.m_nSex = (byte)CoupleData.GetCoupleSex();
                }
            } else {
                // Missing couple info only logs. coupleAsFriend stays null, so no couple row
                // appears.
                Debug.LogError("LanternProp_FriendList.InitFriendList.coupleInfo can not be null");
            }
        }

        // The stage targets couples when its target id list contains the couple target type. With
        // no current stage this stays false.
        bool isInviteLover = false;
        if (LanternData.m_CurStageInfo != null) {
            isInviteLover = LanternData.m_CurStageInfo.m_TargetIdList.Contains(
                (ushort)LanternTargetType.LanternTargetType_Couple);
        }

        // The couple branch shows at most one row, and only if the couple was resolved. Help
        // chances are not checked here.
        if (isInviteLover) {
            m_LabelInviteChance.text = SystemTips.GetTipsContent("Lantern_InviteLover");
            title = SystemTips.GetTipsContent("Lantern_InviteLoverTitle");
            if (coupleAsFriend != null) {
                var item = m_ItemCache.OccupyItem();
                if (item != null) {
                    item.SetFriendInfo(coupleAsFriend, m_Control, isCoupleNotFriend);
                }
            }
        } else if (LanternData.m_FriendHelpChance > 0) {

            m_LabelInviteChance.text = SystemTips.GetTipsContent("Lantern_InviteFriendChance",
                new string[] { string.Empty, LanternData.m_FriendHelpChance.ToString() });

            // A friend is listed only if the lantern data allows inviting it, it is online, and it
            // is on the main player's current line. A couple who is also a friend goes to the
            // front, and the rest keep list order. For example, [A, C(couple), B] becomes [C, A,
            // B].
            List<FriendInfo> friendShowList = new List<FriendInfo>();
            List<FriendInfo> list = FriendData.m_FriendList;
            int count = list.Count;
            for (int i = 0; i < count; i++) {
                FriendInfo info = list[i];
                if (info != null) {
                    bool isFriendCanInvited = LanternData.CheckFriendCanInvited(info.m_nRoleID);
                    if (isFriendCanInvited && info.IsOnLine &&
                        info.Line == CommonLogicData.MainPlayer.RoleAttr.CurLineID) {
                        if (coupleAsFriend != null && coupleAsFriend.m_nRoleID == info.m_nRoleID) {
                            friendShowList.Insert(0, info);
                        } else {
                            friendShowList.Add(info);
                        }
                    }
                } else {
                    Debug.LogError("LanternProp_FriendList InitFriendList failed.FriendInfo can not be null.");
                }
            }

            for (int i = 0; i < friendShowList.Count; i++) {
                FriendInfo info = friendShowList[i];
                if (info != null) {
                    LanternProp_FriendItem item = m_ItemCache.OccupyItem();
                    if (item != null) {
                        // Every row here comes from the friend list, so the couple-not-friend
                        // display is never used.
                        item.SetFriendInfo(info, m_Control, false);
                    }
                }
            }
        } else {
            // No help chance is left, so no rows are added.
            m_LabelInviteChance.text = SystemTips.GetTipsContent("Lantern_InviteFriendNoChance");
        }

        // The title stays the invite-friend title unless the couple branch replaced it.
        m_LblInviteTitle.text = title;

        m_ParentPanel.ResetPosition();
    }
    
}
