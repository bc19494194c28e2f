/*
 * Detail panel for one office announcement. Show takes the title, text and difficulty either from
 * the guide text or from the static announcement data, and then clears the chosen friends.
 * Inviting hides this panel and opens the chooser, which returns the picks through OnChooseFriends
 * to refresh the rate, the button and the slots. Execute either completes the guide locally
 * through the owning StarShowAnnounceCtrl or checks passport and friend cards and then sends the
 * request.
 */
using UnityEngine;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Network.StarShow;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Logic.Friend;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.StarShow;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Tips;
public class StarShowAnnounceDetailCtrl : MonoBehaviour
{
    [SerializeField]
    private GameObject[] m_GoDifficulty;
    [SerializeField]
    private UILabel m_LblTitle;
    [SerializeField]
    private UILabel m_LblGetRare;
    [SerializeField]
    private UIMultiLable m_LblDetail;
    [SerializeField]
    private UIImageButton m_BtnExcute;
    [SerializeField]
    private StarShowAnnounceChooseCtrl m_ChooseCtrl;
    [SerializeField]
    private StarShowAnnounceDetailItem[] m_Friends;
    [SerializeField]
    private StarShowGuideMgr m_StarShowGuideMgr;

    StarShowOfficeAnnounceInfo m_Info;
    /// <summary>
    /// Null until the chooser returns. It is reset on each Show, so picks never carry over to
    /// another announcement.
    /// </summary>
    List<FriendInfo> m_FriendList;
    StarShowAnnounceCtrl m_Ctrl;

    public StarShowOfficeAnnounceInfo CurInfo { get { return m_Info; } }
    public void Show(StarShowOfficeAnnounceInfo info, StarShowAnnounceCtrl ctrl)
    {
        m_Ctrl = ctrl;
        if (info != null)
        {
            m_FriendList = null;
            m_Info = info;
            gameObject.SetActive(true);
            if (m_Info.m_IsGuide)
            {
                // The guide entry passes 255 as its level, which lights every difficulty marker
                // because any index up to 254 is below it.
                RefreshAnnounceInfo(StarShowData.GetGuideAnnTitle(), StarShowData.GetGuideAnnContent(), 255);
            }
            else
            {
                CStarShowDataMgr mgr = StaticData.StarShowDataMgr;
                if (mgr != null)
                {
                    CStarShowAnnounceInfo ann = mgr.GetAnnounceInfoById(info.m_nAnnounceId);
                    // If there is no static entry for the id, the title, text and markers keep
                    // their values from the previous Show.
                    if(ann !=null)
                    {
                        RefreshAnnounceInfo(ann.Title, ann.Content, ann.Level);
                    }
                }
            }
            RefreshRate();
            RefreshExcute();
            RefreshFriends();
        }
    }
    void RefreshFriends()
    {
        if (m_Friends != null)
        {
            StarShowAnnounceDetailItem item = null;
            // Slots are filled in list order, and the remaining slots show as empty; for example,
            // with 2 friends and 3 slots the last slot is empty.
            for (int i = 0; i < m_Friends.Length; i++)
            {
                item = m_Friends[i];
                if (m_FriendList != null && i < m_FriendList.Count)
                {
                    item.ShowFriend(m_FriendList[i]);
                }
                else
                {
                    item.ShowEmpty();
                }
            }
        }
    }
    void RefreshExcute()
    {
        if (m_BtnExcute != null)
        {
            // The button is enabled only when at least one friend is chosen.
            m_BtnExcute.isEnabled = HasFriend();
        }
    }
    bool HasFriend()
    {
        return m_FriendList != null && m_FriendList.Count > 0;
    }
    void RefreshRate()
    {
        if (m_LblGetRare != null)
        {
            // The rate, which may be computed from a null list, is shown followed by the percent
            // sign.
            m_LblGetRare.text = StarShowData.GetAllRareRate(m_FriendList) + SystemTips.GetTipsContent("All_PercentSign");
        }
    }
    void RefreshAnnounceInfo(string title, string content, byte level)
    {
        if (m_LblTitle != null)
        {
            m_LblTitle.text = title;
        }
        if (m_LblDetail != null)
        {
            m_LblDetail.Text = content;
        }
        if (m_GoDifficulty != null)
        {
            GameObject goTemp = null;
            for (int i = 0; i < m_GoDifficulty.Length; i++)
            {
                goTemp = m_GoDifficulty[i];
                if (goTemp != null)
                {
                    // Marker i is on when i is below the level; level 2 with 3 markers lights the
                    // first two.
                    goTemp.SetActive(i < level);
                }
            }
        }
    }
    void OnClickFriend()
    {
        if (m_ChooseCtrl != null)
        {
            gameObject.SetActive(false);
            // The chooser is limited to 3 friends and receives the current picks.
            int maxCount = 3;
            m_ChooseCtrl.Show(this, m_FriendList, maxCount);
            if (m_StarShowGuideMgr != null)
            {
                m_StarShowGuideMgr.FinishiGuide(StarShowGuideStep.AnnInviteFriend);
            }
        }
    }
    public void OnChooseFriends(List<FriendInfo> choose)
    {
        // The panel is shown again even when choose is null, and the earlier picks are then kept.
        gameObject.SetActive(true);
        if (choose != null)
        {
            m_FriendList = choose;
            RefreshExcute();
            RefreshRate();
            RefreshFriends();
        }
    }
    void OnClickExcute()
    {
        // Nothing happens until a friend list has been chosen.
        if (m_Info != null && m_FriendList != null)
        {
            if (m_Info.m_IsGuide)
            {
                // For the guide entry no request is sent, and success needs the picks to match the
                // guide's friend list; otherwise the click does nothing.
                if (StarShowData.IsGuideFriendInfoList(m_FriendList))
                {
                    if (m_Ctrl != null)
                    {
                        m_Ctrl.ExecuteAnnSuc();
                    }
                }
            }
            else
            {
                // The passport is checked before the friend cards, and the first failing check
                // shows its tip and stops.
                if (!StarShowData.HasPassport(m_Info))
                {
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("StarShow_ExcuteFail_NotPassport"), null);
                    return;
                }
                if (!StarShowData.HasFriendCard(m_Info, m_FriendList))
                {
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("StarShow_ExcuteFail_NotFriendCard"), null);
                    return;
                }
                // The result comes back through StarShowAnnounceCtrl.OnExecuteRes.
                StarShowData.SendExcuteMsg(m_Info.m_Key, m_FriendList);
            }
        }
    }
    void OnClickBack()
    {
        if (m_StarShowGuideMgr != null)
        {
            // Going back returns the guide to its AnnChoose step before the panel closes.
            m_StarShowGuideMgr.RevertGuide(StarShowGuideStep.AnnChoose);
        }
        Hide();
    }
    /// <summary>
    /// Stops every slot's photo load and releases its photo before deactivating the panel.
    /// </summary>
    public void Hide()
    {
        if (m_Friends != null)
        {
            StarShowAnnounceDetailItem item = null;
            for (int i = 0; i < m_Friends.Length; i++)
            {
                item = m_Friends[i];
                if (item != null)
                {
                    item.OnHide();
                }
            }
        }
        gameObject.SetActive(false);
    }
}
