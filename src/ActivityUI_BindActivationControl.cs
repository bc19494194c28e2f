/*
 * Drives the invitation-code binding panel. InitBindActivation copies title, content and rewards
 * from AllActivityData.m_BindInvCodeInfo into labels and a pooled grid of goods cells. The bind
 * click sends the typed code to the server and resets the input. DisableBindButton is public so
 * another class can switch the panel to its already-bound state.
 */
using System.Collections.Generic;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;
using UnityEngine;

/// <summary>
/// 绑定邀请码
/// </summary>
public class ActivityUI_BindActivationControl : MonoBehaviour
{
    #region variable

    [SerializeField] private UILabel m_TitleLabel = null;
    [SerializeField] private UILabel m_ContentLabel = null;
    [SerializeField] private UIInput m_InvCodeInput = null;
    [SerializeField] private UIImageButton m_BindBtn = null;
    [SerializeField] private UILabel m_BindBtnLabel = null;
    [SerializeField] private UIDraggablePanel m_RewardPanel = null;
    [SerializeField] private UISimpleGrid m_RewardGrid = null;
    [SerializeField] private GameObject m_RewardPrefab = null;

    private DragpanelItemCache<GlobUI_GoodsItem> m_ItemCache = null;

    #endregion
    #region public function

    /// <summary>
    /// 不可绑定
    /// </summary>
    public void DisableBindButton()
    {
        // Greys out the button and replaces its caption with the already-bound tip text.
        m_BindBtn.isEnabled = false;
        m_BindBtnLabel.text = SystemTips.GetTipsContent("Bind_Button_HaveBind");
    }

    /// <summary>
    /// 初始化绑定界面
    /// </summary>
    /// <param name="reposition"></param>
    public void InitBindActivation(bool reposition)
    {
        // With no bind info, the labels and reward cells keep their previous contents and only an
        // error is logged.
        BindInvCodeActivityInfo info = AllActivityData.m_BindInvCodeInfo;
        if (info != null)
        {
            m_TitleLabel.text = info.m_Title;
            m_ContentLabel.text = info.m_Content;
            SetRewardInfo(reposition, info);
        }
        else
        {
            Debug.LogError("ActivityUI_BindActivationControl InitBindActivation error,no data can be used.");
        }
    }

    #endregion
    #region help function

    private void SetRewardInfo(bool resposition, BindInvCodeActivityInfo info)
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<GlobUI_GoodsItem>(m_RewardPrefab, m_RewardGrid);
        }
        m_ItemCache.ResetCache();

        List<RewardItemElem> list = info.m_ListRewardInfo;
        // Each non-null entry takes one cell from OccupyItem after ResetCache; null entries are
        // logged and take no cell.
        for (int i = 0, count = list.Count; i < count; i++)
        {
            RewardItemElem elem = list[i];
            if (elem != null)
            {
                GlobUI_GoodsItem item = m_ItemCache.OccupyItem();
                if (item != null)
                {
                    item.InitGlobItem(elem.m_nItemID, elem.m_nCount, elem.m_nMatune);
                }
                else
                {
                    Debug.LogError("BindActivation SetRewardInfo failed. OccupyItem can not be null." + elem.m_nItemID);
                }
            }
            else
            {
                Debug.LogError("BindActivation SetRewardInfo failed. RewardItemElem can not be null.");
            }
        }

        // Money appears as one extra cell after the items, only when non-zero; e.g. two items and
        // m_nMoney 500 give three cells.
        if (info.m_nMoney != 0)
        {
            GlobUI_GoodsItem item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                item.InitMoney(info.m_nMoney);
            }
        }

        // When reposition is false, the panel keeps its current scroll offset.
        if (resposition)
        {
            m_RewardPanel.ResetPosition();
        }
    }

    #endregion

    #region UI callback

    private void OnBindCodeClickEvent()
    {
        string strInvCode = m_InvCodeInput.text;
        // Any non-empty text is sent, without trimming; the input reverts to its default text
        // right after sending, before any reply arrives.
        if (!string.IsNullOrEmpty(strInvCode))
        { // 发送绑定协议
            GameMsg_C2S_BindInvitationCode msg = new GameMsg_C2S_BindInvitationCode();
            msg.m_strInvitationCode = m_InvCodeInput.text;
            NetworkMgr.SendMsg(msg);

            m_InvCodeInput.text = m_InvCodeInput.defaultText;
        }
        else
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Recruit_BindCode_EmptyCode"));
        }
    }
    #endregion
}
