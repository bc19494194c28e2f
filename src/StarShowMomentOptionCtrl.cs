/*
 * Runs the option popup for one friend of the moment grid. Awake pairs numeric option ids with
 * click handlers and with visibility or enable checks on GlobOptionMgr. ShowOption caches the
 * friend and its StarShowData record and shows the popup, and the checks read that cache. Each
 * click handler sends one request by id, and OnHide, given to the option manager, clears the
 * cache.
 */
using UnityEngine;
using PrideLor.Client.Network.StarShow;
using PrideLor.Client.Logic.StarShow;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Logic.Friend;
using PrideLor.Client.Common;
using PrideLor.Client.Data;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;

public class StarShowMomentOptionCtrl : MonoBehaviour {

    [SerializeField]
    private GlobOptionMgr m_OptionMgr;

    /// <summary>
    /// 闪光情侣数据
    /// </summary>
    private StarShowFriendInfo m_StarShowFriendInfo;

    /// <summary>
    /// 好友基础信息
    /// </summary>
    private FriendInfo m_FriendInfo;

    /// <summary>
    /// StarShowMomentCtrl's RefreshGrid; passed on each time the invited state is queried.
    /// </summary>
    private Callback m_OnRefreshInvitedCb;

    /// <summary>
    /// Options 4 and 5 share the HasInvited check; option 2 has only an enable check, option 3 has
    /// both kinds, and options 6 and 8 have none.
    /// </summary>
    private void Awake()
    {
        if (null != m_OptionMgr)
        {
            m_OptionMgr.RegistExecuteHandle(1, OnOptionReceive);
            m_OptionMgr.RegistExecuteHandle(2, OnOptionGuest);
            m_OptionMgr.RegistExecuteHandle(3, OnOptionInvite);
            m_OptionMgr.RegistExecuteHandle(4, OnOptionAgree);
            m_OptionMgr.RegistExecuteHandle(5, OnOptionRefuse);
            m_OptionMgr.RegistExecuteHandle(6, OnOptionCheckInfo);            
            m_OptionMgr.RegistExecuteHandle(8, OnOptionDelete);
            m_OptionMgr.RegistExecuteHandle(7, OnOptionTerminate);

            m_OptionMgr.RegistActiveHandle(1, CanReceive);
            m_OptionMgr.RegistActiveHandle(3, ShowInvite);
            m_OptionMgr.RegistActiveHandle(4, HasInvited);
            m_OptionMgr.RegistActiveHandle(5, HasInvited);
            m_OptionMgr.RegistActiveHandle(7, IsMement);

            m_OptionMgr.RegistEnableHandle(2, CanGuest);
            m_OptionMgr.RegistEnableHandle(3, CanInvite);
        }
    }

    public void ShowOption(FriendInfo info, Transform target, Callback onRefreshInvitedCb)
    {
        m_FriendInfo = info;
        m_OnRefreshInvitedCb = onRefreshInvitedCb;//邀请刷新
        // Reset before the lookup so a null friend cannot keep the previous friend's record.
        m_StarShowFriendInfo = null;
        if (null != m_FriendInfo)
        {
            m_StarShowFriendInfo = StarShowData.GetStarShowFriendInfoById(m_FriendInfo.m_nRoleID);
        }

        gameObject.SetActive(true);
        if (null != m_OptionMgr)
        {
            m_OptionMgr.ShowOption(target, OnHide);
        }
    }

    private void OnHide()
    {
        m_StarShowFriendInfo = null;
        m_FriendInfo = null;
    }
    
    /// <summary>
    /// 是否发出邀请
    /// </summary>
    /// <returns></returns>
    private bool HasInvited()
    {
        if (null != m_FriendInfo)
        {
            return StarShowData.GetStarShowFriendHasInvitedById(m_FriendInfo.m_nRoleID, m_OnRefreshInvitedCb);
        }
        return false;
    }

    /// <summary>
    /// 是否已闪光
    /// </summary>
    /// <returns></returns>
    private bool IsMement()
    {
        return null != m_StarShowFriendInfo && m_StarShowFriendInfo.m_IsMement;
    }

    private bool CanInvite()
    {
        bool canInvite = false;
        if (null != m_FriendInfo)
        {
			uint starshowid = m_FriendInfo.m_nRoleID;

            // Needs both: no invite yet for this role id, and StarShowData allowing an invite.
            canInvite = !StarShowData.GetStarShowFriendHasInvitedById(starshowid, m_OnRefreshInvitedCb) && StarShowData.GetStarShowFriendCanInviteById(m_FriendInfo.m_nRoleID);
        }
        return canInvite;
    }

    /// <summary>
    /// No record shows invite. With a record, an existing invite (looked up by m_nFriendId) hides
    /// it; otherwise it shows only when m_IsMement is false, so a Mement friend with no invite gets
    /// none.
    /// </summary>
    private bool ShowInvite()
    {
        if (null == m_StarShowFriendInfo)
        {
            return true;
        }
        
        if (StarShowData.GetStarShowFriendHasInvitedById(m_StarShowFriendInfo.m_nFriendId, m_OnRefreshInvitedCb))
        {
            return false;
        }

        return !m_StarShowFriendInfo.m_IsMement;
    }

    private bool CanReceive()
    {
        return null != m_StarShowFriendInfo && m_StarShowFriendInfo.m_CanReceive;
    }

    /// <summary>
    /// Unlike CanReceive, a missing record counts as allowed.
    /// </summary>
    private bool CanGuest()
    {
        return null == m_StarShowFriendInfo || m_StarShowFriendInfo.m_CanGuest;
    }

    /// <summary>
    /// Delete, info card, guest and invite use the FriendInfo m_nRoleID; refuse, accept and receive
    /// use the record's m_nFriendId and do nothing without a record.
    /// </summary>
    private void OnOptionDelete()
    {
        if (null != m_FriendInfo)
        {
            FriendData.RequestRemoveFriend(m_FriendInfo.m_nRoleID);
        }
    }

    private void OnOptionTerminate()
    {
        // Only a Mement friend with a non-zero id gets the confirm box; the id goes in as the box
        // argument and returns to ConfirmTerminate.
        if (null != m_StarShowFriendInfo && m_StarShowFriendInfo.m_IsMement)
        {
            uint uInstance = m_StarShowFriendInfo.m_nFriendId;
            if (uInstance > 0)
            {
                TipsBoxMgr.ShowYesNoTipsBox(StarShowData.GetTerminatePunishmentTips(uInstance), ConfirmTerminate, uInstance);
            }
        }
    }

    private void ConfirmTerminate(object obj)
    {
        // The unboxing cast needs a boxed uint, which OnOptionTerminate supplies; the id is
        // rechecked before sending, and StarShowMomentCtrl.OnTerminateRes handles the terminate
        // result.
        uint uInstance = (uint)obj;
        if (uInstance > 0)
        {
            StarShowData.SendTerminateMsg(uInstance);
        }
    }    

    private void OnOptionCheckInfo()
    {
        if (null != m_FriendInfo)
        {
            MainLogic.RequestViewInfocard(m_FriendInfo.m_nRoleID);
        }
    }

    private void OnOptionRefuse()
    {
        if (null != m_StarShowFriendInfo)
        {
            StarShowData.SendRefuseInviteMsg(m_StarShowFriendInfo.m_nFriendId);
        }
    }

    private void OnOptionAgree()
    {
        if (null != m_StarShowFriendInfo)
        {
            StarShowData.SendAcceptInviteMsg(m_StarShowFriendInfo.m_nFriendId);
        }
    }

    private void OnOptionGuest()
    {
        if (null != m_FriendInfo)
        {
            StarShowData.SendGuestMsg(m_FriendInfo.m_nRoleID);
        }
    }

    private void OnOptionInvite()
    {
        if (null != m_FriendInfo)
        {
            StarShowData.SendInviteMsg(m_FriendInfo.m_nRoleID);
        }
    }

    private void OnOptionReceive()
    {
        if (null != m_StarShowFriendInfo)
        {
            StarShowData.SendReceiveMsg(m_StarShowFriendInfo.m_nFriendId);
        }
    }

}
