/*
 * Runs a panel for choosing friends for a star show announcement. Show copies the caller's current
 * choice into a working list, updates the friend-card and rare-rate labels, and fills the grid
 * from the filtered friend list. Grid items call IsChecked to draw their state and TryChange to
 * toggle it. TryChange enforces the maximum count and the friend-card budget, and in guide mode it
 * lets only the guide NPC be toggled. Back or Confirm hides the panel and hands null or the
 * working list to the detail controller, then moves the guide forward or back. A server
 * friend-data update rebuilds the grid.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Network.StarShow;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Logic;

public class StarShowAnnounceChooseCtrl : NetMonoBehaviour
{
    [SerializeField]
    UILabel m_LblFriendCard;
    [SerializeField]
    UILabel m_LblRareRate;
    [SerializeField]
    OverlappedGrid m_FriendGrid;
    [SerializeField]
    StarShowGuideMgr m_StarShowGuideMgr;
    [SerializeField]
    Transform m_TransTL;
    [SerializeField]
    Transform m_TransBR;
    [SerializeField]
    Texture2D m_TexGuideNPC;
    /// <summary>
    /// The detail controller that opened the panel. It supplies CurInfo and receives the result,
    /// and it stays null until Show runs.
    /// </summary>
    StarShowAnnounceDetailCtrl m_Ctrl;
    /// <summary>
    /// A working copy of the selection, so changes made here never touch the list the caller passed
    /// in.
    /// </summary>
    List<FriendInfo> m_FriendList;
    int m_MaxCount;

    public Texture2D TexGuideNPC
    {
        get { return m_TexGuideNPC; }
    }

    public Transform TransTL
    {
        get { return m_TransTL; }
    }

    public Transform TransBR
    {
        get { return m_TransBR; }
    }

    void Start()
    {
        // Whenever the server pushes new friend data, the grid is rebuilt.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_StarShow_UpdateFriendData, OnUpdateFriendData);
    }

    public void Show(StarShowAnnounceDetailCtrl ctrl, List<FriendInfo> curChoose, int maxCount)
    {
        gameObject.SetActive(true);
        m_Ctrl = ctrl;
        m_FriendList = new List<FriendInfo>();
        if (curChoose != null)
            m_FriendList.AddRange(curChoose);
        RefreshFriendCard();
        RefreshRareRate();
        m_MaxCount = maxCount;

        // The grid is filled last, so items that call IsChecked during InitItem see the new
        // working list.
        RefreshAllFriends();
    }

    void RefreshFriendCard()
    {
        if (m_LblFriendCard!=null)
        {
            // The label shows the cards owned, then the cards the current selection needs, through
            // the All_Progress tip.
            int requireCard = StarShowData.GetRequireFriendCardCount(m_Ctrl.CurInfo, m_FriendList);
            uint allCards = StarShowData.GetFriendCardCount();
            string msg = SystemTips.GetTipsContent("All_Progress", null, allCards.ToString(), requireCard.ToString());
            m_LblFriendCard.text = msg;
        }
    }

    void RefreshRareRate()
    {
        if (m_LblRareRate != null)
        {
            m_LblRareRate.text = StarShowData.GetAllRareRate(m_FriendList) + SystemTips.GetTipsContent("All_PercentSign");
        }
    }

    void OnClickBack()
    {
        // Passing null tells OnChoose this is a cancel.
        OnChoose(null);
    }

    void OnClickConfirm()
    {
        OnChoose(m_FriendList);
    }

    // cancel为null
    void OnChoose(List<FriendInfo> choose)
    {
        gameObject.SetActive(false);
        if (m_Ctrl != null)
        {
            m_Ctrl.OnChooseFriends(choose);
            StarShowOfficeAnnounceInfo info = m_Ctrl.CurInfo;
            // In guide mode, a choice that matches the guide list finishes the confirm step; any
            // other choice sends the guide back to the invite step.
            if (info != null && info.m_IsGuide && m_StarShowGuideMgr!=null)
            {
                if (StarShowData.IsGuideFriendInfoList(choose))
                {
                    m_StarShowGuideMgr.FinishiGuide(StarShowGuideStep.AnnChooseConfirm);
                }
                else
                {
                    m_StarShowGuideMgr.RevertGuide(StarShowGuideStep.AnnInviteFriend);
                }
            }
        }
    }

    public bool IsChecked(FriendInfo friendInfo)
    {
        // This returns false before Show has created the list.
        if (m_FriendList != null)
        {
            return m_FriendList.Contains(friendInfo);
        }
        return false;
    }

    /// <summary>
    /// 切换某个邀请函的状态
    /// </summary>
    public bool TryChange(FriendInfo friendInfo, bool isChecked)
    {
        // isChecked is the item's current state, so true asks to remove and false asks to add. The
        // return value tells the item whether it may flip.
        if (friendInfo == null)
        {
            Debug.LogError("StarShowAnnounceChooseCtrl.TryChange friendInfo can not be null");
            return false;
        }
        if (m_Ctrl == null)
        {
            Debug.LogError("StarShowAnnounceChooseCtrl.TryChange m_Ctrl can not be null");
            return false;
        }

        StarShowOfficeAnnounceInfo info = m_Ctrl.CurInfo;
        // In guide mode only the guide NPC toggles, and it skips the count check, the card check
        // and the label refresh.
        if (info != null && info.m_IsGuide)
        {
            if (friendInfo == StarShowData.GuideNPC)
            {
                if (isChecked)
                {
                    m_FriendList.Remove(friendInfo);
                }
                else
                {
                    m_FriendList.Add(friendInfo);
                }
                return true;
            }
            else
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("StarShow_Guide_NotGuideNPC"));
                return false;
            }
        }
        
        // Removing refreshes the labels even if the friend was not in the list.
        if (isChecked)
        {
            if (m_FriendList!=null)
            {
                if (m_FriendList.Contains(friendInfo))
                {
                    m_FriendList.Remove(friendInfo);
                }
            }            
            RefreshFriendCard();
            RefreshRareRate();
            return true;
        }
        else
        {
            if (m_FriendList == null)
            {
                m_FriendList = new List<FriendInfo>();
            }

            // With a maximum of 3 and 3 already chosen, a fourth add shows StarShow_ChooseMax and
            // returns false.
            if (m_FriendList.Count < m_MaxCount)
            {
                // The add is tentative: the requirement is recomputed with the new entry. If it
                // reaches 5 cards while only 4 are owned, the entry is removed again.
                m_FriendList.Add(friendInfo);
                int requireCard = StarShowData.GetRequireFriendCardCount(m_Ctrl.CurInfo, m_FriendList);
                uint allCards = StarShowData.GetFriendCardCount();
                if (requireCard > allCards)
                {
                    m_FriendList.Remove(friendInfo);
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("StarShow_ExcuteFail_NotFriendCard"));
                    return false;
                }

                RefreshFriendCard();
                RefreshRareRate();
                return true;
            }
            else
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("StarShow_ChooseMax",null, m_MaxCount.ToString()));
                return false;
            }
        }
    }

    void OnUpdateFriendData(GameMsgBase Msg)
    {
        RefreshAllFriends();
    }

    void RefreshAllFriends()
    {
        if (m_Ctrl!=null)
        {
            List<FriendInfo> friends = StarShowData.GetFilteredFriend(m_Ctrl.CurInfo);
            if (m_FriendGrid!=null)
            {
                // Passing this makes the controller reach each item through SetOverlappedItemCtrl.
                m_FriendGrid.RefreshGrid<FriendInfo>(friends, this, null);
            }
        }
    }

    public void ShowGuide(StarShowGuideStep step, Transform trans)
    {
        if (m_StarShowGuideMgr!=null)
        {
            FunctionGuideDock dock = m_StarShowGuideMgr.GetGuide(step);
            if (dock != null)
            {
                // The guide dock is aimed at the item's transform, but it is shown now only if
                // this step is the current guide step.
                dock.m_TransGuideArrow = trans;

                if (StarShowData.CurGuideStep == step)
                {
                    m_StarShowGuideMgr.ShowCurGuide();
                }
            }
        }
    }

    /// <summary>
    /// These pass-throughs let items move the guide without holding the guide manager.
    /// </summary>
    public void FinishGuide(StarShowGuideStep step)
    {
        if (m_StarShowGuideMgr != null)
        {
            m_StarShowGuideMgr.FinishiGuide(step);
        }
    }

    public void RevertGuide(StarShowGuideStep step)
    {
        if (m_StarShowGuideMgr != null)
        {
            m_StarShowGuideMgr.RevertGuide(step);
        } 
    }
}
