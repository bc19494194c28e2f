/*
 * Renders one reward row: a title chosen by reward type, a claim button whose state depends on the
 * tab and the reward key, and a grid of goods icons drawn from a pool. The public InitItem sets
 * the panel clip and the button for the tab, then fills the row through the private overload. That
 * overload hides all pooled icons first and then activates one icon per reward part.
 * EnableReceiveRewardBtn and OnClickGetReward both use the stored reward, so InitItem has to run
 * before either. Release frees the icons, and the pool is then rebuilt from the template.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Network.CatWalk;
using PrideLor.Client.Common;
using PrideLor.Client.Network;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Loading;

/// <summary>
/// CatWalk 活动 -> 奖励列表中得 Item
/// </summary>
public class CatWalkMainUI_RewardItem : MonoBehaviour
{
    [SerializeField]
    private UILabel m_txtTitle = null;
    [SerializeField]
    private GlobUI_GoodsItem m_preItem = null;
    [SerializeField]
    private UISimpleGrid m_selfGrid = null;
    [SerializeField]
    private UIImageButton m_btnGet = null;
    [SerializeField]
    private UILabel m_txtBtn = null;
    [SerializeField]
    private UIPanel m_UIPanel = null;
    [SerializeField]
    private UIDraggablePanel m_UIDraggablePanel = null;

    private int m_nUsePos = 0;
    /// <summary>
    /// Created lazily by GetEmptyItemNode and emptied by Release.
    /// </summary>
    private List<GlobUI_GoodsItem> m_ListItem = null;
    private CatWalkRewardInfo m_rewardInfo = null;

    /// <summary>
    /// Clip ranges for the icon panel: the normal range for the current tab, and the season range
    /// for the season tab, where the claim button is hidden.
    /// </summary>
    [SerializeField]
    private Vector4 m_panelSizeNormal = Vector3.zero;
    [SerializeField]
    private Vector4 m_panelSizeSeason = Vector3.zero;

    void Start()
    {
        GlobalFunc.SetFont(this.gameObject);
    }

    public void InitItem(CatWalkRewardInfo rewardInfo, CatWalkRewardTabType tabType)
    {
        // The scroll position is reset so that a reused row does not keep the offset of the reward
        // it showed before.
        m_UIDraggablePanel.ResetPosition();
        if(m_btnGet != null)
        {
            switch(tabType)
            {
                case CatWalkRewardTabType.Current:
                    m_UIPanel.clipRange = m_panelSizeNormal;
                    m_btnGet.gameObject.SetActive(true);
                    // An empty reward key means there is nothing to claim: the label shows
                    // received or not received and the button is disabled. With a key, the button
                    // reads as not received and can be pressed.
                    if(string.IsNullOrEmpty(rewardInfo.m_strRewardKey))
                    {
                        if(rewardInfo.m_isReceived)
                        {
                            m_txtBtn.text = SystemTips.GetTipsContent("Activity_MedalHasGet");
                        }
                        else
                        {
                            m_txtBtn.text = SystemTips.GetTipsContent("Activity_MedalNotGet");
                        }
                        m_btnGet.isEnabled = false;
                    }
                    else
                    {
                        m_txtBtn.text = SystemTips.GetTipsContent("Activity_MedalNotGet");
                        m_btnGet.isEnabled = true;
                    }
                    break;

                case CatWalkRewardTabType.Season:
                    m_UIPanel.clipRange = m_panelSizeSeason;
                    m_btnGet.gameObject.SetActive(false);
                    break;
            }
        }
        else
        {
            Debug.LogError("CatWalkMainUI_RewardItem InitItem, m_btnGet can not be null.");
        }

        // The int literal 0 binds to the private (CatWalkRewardInfo, int) overload as an exact
        // match instead of converting to the enum, so this call does not recurse.
        InitItem(rewardInfo, 0);
    }

    /// <summary>
    /// A period reward row: laid out like the current tab; EnableReceiveRewardBtn then decides
    /// whether it can be claimed.
    /// </summary>
    public void InitItem(CatWalkRewardInfo rewardInfo)
    {
        InitItem(rewardInfo, CatWalkRewardTabType.Current);
    }

    /// <summary>
    /// The button stays shown; it can only be pressed when allowed and the reward has a key.
    /// </summary>
    public void EnableReceiveRewardBtn(bool bEnable)
    {
        if (m_btnGet != null)
        {
            // Before any InitItem has stored a reward, this always disables the button.
            m_btnGet.isEnabled = bEnable && m_rewardInfo != null && !string.IsNullOrEmpty(m_rewardInfo.m_strRewardKey);
        }
    }

    private void InitItem(CatWalkRewardInfo rewardInfo, int nIndex)
    {
        // Hides every pooled icon and resets the cursor, so no icon from the previous reward shows
        // and no hide step is needed after filling.
        this.FreeEmptyItemNode(0);

        if (rewardInfo != null)
        {
            m_rewardInfo = rewardInfo;
            if (m_txtTitle != null)
            {
                switch (rewardInfo.m_eType)
                {
                    case ETShowRewardType.ETShowRewardType_Join:
                        m_txtTitle.text = SystemTips.GetTipsContent("CatWalkReward_Join");
                        break;
                    case ETShowRewardType.ETShowRewardType_Fight:
                        m_txtTitle.text = SystemTips.GetTipsContent("CatWalkReward_Fight");
                        break;
                    case ETShowRewardType.ETShowRewardType_Win:
                        m_txtTitle.text = SystemTips.GetTipsContent("CatWalkReward_Win");
                        break;
                    case ETShowRewardType.ETShowRewardType_Season:
                        // The season title gets the condition value as its second argument and an
                        // empty string as its first.
                        m_txtTitle.text = SystemTips.GetTipsContent("CatWalkReward_Season", new string[] { string.Empty, rewardInfo.m_nCondition.ToString() });
                        break;
                    default:
                        break;

                }
            }
            else
            {
                Debug.LogError("CatWalkMainUI_RewardItem InitItem,m_txtTitle can not be null.");
            }

            // Slot order is fixed: money first, then bind money, then each listed item. Example:
            // money 100, bind money 0 and two items use slots 0, 1 and 2, and the other pooled
            // icons stay hidden.
            if (rewardInfo.m_RewardItem.m_nMoney != 0)
            {
                GlobUI_GoodsItem goodsItem = GetEmptyItemNode();
                if (goodsItem != null)
                {
                    goodsItem.InitMoney(rewardInfo.m_RewardItem.m_nMoney);
                }
                else
                {
                    Debug.LogError("CatWalkMainUI_RewardItem InitItem,m_nMoney GlobUI_GoodsItem can not be null.");
                }
            }

            if (rewardInfo.m_RewardItem.m_nBindMoney != 0)
            {
                GlobUI_GoodsItem goodsItem = GetEmptyItemNode();
                if (goodsItem != null)
                {
                    goodsItem.InitMbindcoin(rewardInfo.m_RewardItem.m_nBindMoney);
                }
                else
                {
                    Debug.LogError("CatWalkMainUI_RewardItem InitItem,m_nBindMoney GlobUI_GoodsItem can not be null.");
                }
            }

            List<RewardItemElem> listReward = rewardInfo.m_RewardItem.m_ListRewardItems;
            for (int i = 0; i < listReward.Count; i++)
            {
                GlobUI_GoodsItem goodsItem = GetEmptyItemNode();
                if (goodsItem != null)
                {
                    RewardItemElem reward = listReward[i];
                    if (reward != null)
                    {
                        goodsItem.InitGlobItem(reward.m_nItemID, reward.m_nCount, reward.m_nMatune);
                    }
                    else
                    {
                        Debug.LogError("CatWalkMainUI_RewardItem InitItem,RewardItemElem can not be null.");
                    }
                }
                else
                {
                    Debug.LogError("CatWalkMainUI_RewardItem InitItem,GlobUI_GoodsItem can not be null.");
                }
            }
        }
        else
        {
            Debug.LogError("CatWalkMainUI_RewardItem InitItem,CatWalkRewardGroup can not be null.");
        }
    }

    public void Release()
    {
        // Each icon frees its resources before the list is cleared and the grid objects are
        // destroyed. m_nUsePos is left as it is, but the next InitItem resets it.
        if (m_ListItem != null)
        {
            for (int i = 0; i < m_ListItem.Count; ++i)
            {
                m_ListItem[i].FreeResourcesAll();
            }

            m_ListItem.Clear();
        }

        m_selfGrid.DestoryItems();
    }

    /// <summary>
    /// 获取一个空的子项节点
    /// </summary>
    /// <returns></returns>
    private GlobUI_GoodsItem GetEmptyItemNode()
    {
        if (m_ListItem == null)
        {
            m_ListItem = new List<GlobUI_GoodsItem>();
        }

        GlobUI_GoodsItem returnObj = null;

        // Icons below the cursor are reused in order. Past the pool size, a new icon is cloned,
        // scaled to one, kept in the pool and added to the grid.
        if (m_ListItem.Count <= m_nUsePos)
        {
            GameObject prefab = GameObject.Instantiate(m_preItem.gameObject) as GameObject;
            if (prefab != null)
            {
                prefab.transform.localScale = Vector3.one;

                returnObj = prefab.GetComponent<GlobUI_GoodsItem>();

                m_ListItem.Add(returnObj);
                m_selfGrid.AddItemToGrid(prefab);
            }
        }
        else
        {
            returnObj = m_ListItem[m_nUsePos];
        }

        if (returnObj != null)
        {
            returnObj.gameObject.SetActive(true);
        }
        else
        {
            Debug.LogError("MsgBoxUI_NewsUnit GetEmptyItemNode, returnObj can not be null.");
        }

        // The cursor advances even when no icon was returned, so that slot still counts as used.
        m_nUsePos++;

        return returnObj;
    }

    /// <summary>
    /// 释放空的子项节点
    /// </summary>
    /// <param name="nPos"></param>
    public void FreeEmptyItemNode(int nPos)
    {
        // Resetting the cursor here lets the next fill start again at the first pooled icon.
        m_nUsePos = 0;

        if (m_ListItem == null)
        {
            return;
        }

        if (nPos >= m_ListItem.Count)
        {
            return;
        }

        for (int i = nPos; i < m_ListItem.Count; ++i)
        {
            m_ListItem[i].gameObject.SetActive(false);
        }
    }

    void OnClickGetReward()
    {
        GameMsg_C2S_TShow_GetReward msg = new GameMsg_C2S_TShow_GetReward();
        // The reward key is sent as the log id. The reward screen handles the claim response by
        // rebuilding the list.
        msg.m_strLogID = m_rewardInfo.m_strRewardKey;
        NetworkMgr.SendMsg(msg);

        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_TShow_GetRewardRes);
    }
}
