/*
 * Shows one buy-package reward: a condition label with the current purchase count, a claim button,
 * a description naming the required item and the medals, and one medal icon per reward ID.
 * InitMedalBuyPackageItem walks the reward IDs and takes icons from a pool cloned from
 * m_preMedalIconItem through GetEmptyItemNode. It then hides the icons it did not use with
 * FreeEmptyItemNode. On click, the item first warns if the type of any reward medal already has a
 * medal in use. It then asks the ActivityCenterUI_Control found in Start to claim the reward by
 * its level.
 */
using PrideLor.Client.Common;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Medal;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network.Activity;
using System.Collections.Generic;
using UnityEngine;

public class ActivityUI_MedalBuyPackageItem : MonoBehaviour
{
    [SerializeField]
    UILabel m_txtDescription;

    [SerializeField]
    UILabel m_txtCondition;

    [SerializeField]
    UIImageButton m_btnReward;

    [SerializeField]
    UILabel m_txtBtn;

    [SerializeField]
    UISimpleGrid m_Grid;

    [SerializeField]
    MedalUI_MedalInfoCardEquipItem m_preMedalIconItem;

    BuyItemGotMedalRewardData m_curRewardData;
    /// <summary>
    /// The next pool index to hand out. GetEmptyItemNode advances it, and FreeEmptyItemNode resets
    /// it to 0.
    /// </summary>
    int m_nUsePos;
    ActivityCenterUI_Control m_Control;
    /// <summary>
    /// A pool of icon items that grows on demand and never shrinks; unused icons are only
    /// deactivated.
    /// </summary>
    List<MedalUI_MedalInfoCardEquipItem> m_ListItem = new List<MedalUI_MedalInfoCardEquipItem>();

    void Start()
    {
        // The control is looked up once, here, and DoGetReward goes through it.
        m_Control = NGUITools.FindInParents<ActivityCenterUI_Control>(gameObject);
        GlobalFunc.SetFont(gameObject);
    }

    public void InitMedalBuyPackageItem(BuyItemGotMedalRewardData mrd, int nIndex)
    {
        if (mrd == null)
        {
            Debug.Log("Init Medal Buy Package Item Error: data is null");
            return;
        }

        m_curRewardData = mrd;

        m_txtCondition.text = SystemTips.GetTipsContent("Medal_ActivityHasBuyItem", new string[] { "", m_curRewardData.m_nCurrentCount.ToString() });
        // Enabled only when the count has reached the required item count and the reward is not
        // yet received. For example, 3 of 5 bought, or 5 of 5 already received, both leave it
        // disabled.
        if (m_curRewardData.m_nCurrentCount >= m_curRewardData.m_nItemCount && !mrd.m_bHasReceived)
        {
            this.m_btnReward.isEnabled = true;
            this.m_txtBtn.effectStyle = UILabel.Effect.Outline;
        }
        else
        {
            this.m_btnReward.isEnabled = false;
            this.m_txtBtn.effectStyle = UILabel.Effect.None;
        }

        if (mrd.m_bHasReceived)
        {
            m_txtBtn.text = SystemTips.GetTipsContent("Activity_MedalHasGet");
        }
        else
        {
            m_txtBtn.text = SystemTips.GetTipsContent("Activity_MedalNotGet");
        }


        // The pool restarts at index 0, so icons from a previous reward are reused in order.
        m_nUsePos = 0;
        string strName = string.Empty;

        for (int i = 0; i < mrd.m_listReward.Count; i++)
        {
            // A pool slot is taken for every reward ID, but it is only filled when its medal info
            // is found.
            MedalUI_MedalInfoCardEquipItem item = GetEmptyItemNode();

            if (item == null)
            {
                continue;
            }

            PrideLor.Client.Network.Medal.MedalInfo info = MedalData.GetMedalInfo(mrd.m_listReward[i]);

            if (info != null)
            {
                // Names are joined with a trailing comma, which is cut off below, so "A,B,"
                // becomes "A,B".
                strName += info.m_strName + ",";
                item.InitEquipItem(info);
                item.SetEquipTitle((byte)info.m_nType);
            }               
        }

        if (!string.IsNullOrEmpty(strName))
        {
            strName = strName.Substring(0, strName.Length - 1);
        }

        PrideLor.Client.Data.Item.CItemInfo itemInfo = ItemDataMgr.GetByID(m_curRewardData.m_nItemType);
        string strItem = string.Empty;
        if (itemInfo != null)
        {
            strItem = itemInfo.m_strName;
        }

        // The description is the tip text, with the item count in slot 1 and the item name in slot
        // 2, followed by the medal names.
        this.m_txtDescription.text = SystemTips.GetTipsContent("Medal_ActivityBuyPackage", new string[] { "", m_curRewardData.m_nItemCount.ToString(), strItem }) + strName;

        // Icons past the reward count are freed and hidden. With 2 rewards and 4 pooled icons,
        // indexes 2 and 3 go inactive. This also resets m_nUsePos.
        FreeEmptyItemNode(mrd.m_listReward.Count);
    }

    /// <summary>
    /// Returns the icon at m_nUsePos and activates it. When the pool is that short, it instantiates
    /// a new icon and adds it to the grid. m_nUsePos advances even when the result is null.
    /// </summary>
    MedalUI_MedalInfoCardEquipItem GetEmptyItemNode()
    {
        MedalUI_MedalInfoCardEquipItem ItemNode = null;

        if (m_ListItem.Count <= m_nUsePos)
        {
            GameObject newObj = (GameObject)Instantiate(m_preMedalIconItem.gameObject);

            if (newObj != null)
            {
                newObj.transform.localScale = Vector3.one;

                ItemNode = newObj.GetComponent<MedalUI_MedalInfoCardEquipItem>();
                m_ListItem.Add(ItemNode);
                m_Grid.AddItemToGrid(newObj);
            }
            else
            {
                Debug.LogError("ActivityUI_MedalBuyPackageItem GetEmptyItemNode, Instantiate return null object.");
            }
        }
        else
        {
            ItemNode = m_ListItem[m_nUsePos];
        }
        if (ItemNode != null)
            ItemNode.gameObject.SetActive(true);
        else
            Debug.LogError("ActivityUI_MedalBuyPackageItem GetEmptyItemNode, returnObj can not be null.");

        ++m_nUsePos;
        return ItemNode;
    }

    /// <summary>
    /// Frees and hides pooled icons from nPos to the end. An nPos at or past the pool size only
    /// resets the counter.
    /// </summary>
    public void FreeEmptyItemNode(int nPos)
    {
        m_nUsePos = 0;

        if (nPos >= m_ListItem.Count)
        {
            return;
        }
        for (int i = nPos; i < m_ListItem.Count; i++)
        {
            m_ListItem[i].FreeResources();
            m_ListItem[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Freeing from 0 hides every icon in the pool.
    /// </summary>
    public void FreeResources()
    {
        FreeEmptyItemNode(0);
    }

    public void OnClick_GetReward()
    {
        if (m_Control == null)
        {
            Debug.LogError("ActivityUI_MedalBuyPackageItem OnClick_GetReward,m_Control can not be null.");
        }

        if (m_curRewardData == null)
        {
            Debug.LogError("ActivityUI_MedalBuyPackageItem OnClick_GetReward,m_curRewardData can not be null.");
        }

        // The scan stops at the first reward medal whose type already has a medal in a using
        // position, meaning GetMedalIDOnUsingPos returns non-zero.
        bool bCheckEquip = false;
        for (int i = 0; i < m_curRewardData.m_listReward.Count; i++)
        {
            PrideLor.Client.Network.Medal.MedalInfo info = MedalData.GetMedalInfo(m_curRewardData.m_listReward[i]);

            if (info != null && MedalData.GetMedalIDOnUsingPos((byte)info.m_nType) != 0)
            {
                bCheckEquip = true;
                break;
            }
        }

        if (bCheckEquip)
        {      
            // Yes on this warning calls DoGetReward; no claim is sent from here otherwise.
            TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Medal_ReplaceCheckEquipPos"), DoGetReward, null);
            return;
        }
     
        DoGetReward();          
    }

    void DoGetReward()
    {        
        // The claim is identified by the reward data's level.
        m_Control.RequestBuyItemGotMedalReward(m_curRewardData.m_nLevel);
    }
}
