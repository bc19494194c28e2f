/*
 * Shows one spend-for-medal reward tier as a condition label, a claim button and a row of medal
 * icons. InitMedalUseMoneyItem fills the label and button from the tier data and the shared
 * activity totals. It then reuses or creates icon nodes through GetEmptyItemNode and hides the
 * leftovers with FreeEmptyItemNode. The m_nUsePos cursor links those two calls: each
 * GetEmptyItemNode hands out the node at the cursor and advances it, and FreeEmptyItemNode resets
 * it to zero. OnClick_GetReward first asks for confirmation if a reward medal would replace one
 * already in use, then DoGetReward sends the request through the activity control.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Network.Medal;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Logic.Medal;
public class ActivityUI_MedalUseMoneyItem : MonoBehaviour
{
    [SerializeField] 
    UILabel m_txtCondition ;
    
    [SerializeField] 
    UIImageButton m_btnReward ;
    
    [SerializeField] 
    UILabel m_txtBtn ;
    
    [SerializeField] 
    UISimpleGrid m_Grid;
    
    [SerializeField] 
    MedalUI_MedalInfoCardEquipItem m_preMedalIconItem;

    /// <summary>
    /// Tier set by the last InitMedalUseMoneyItem call that got non-null data; the claim handlers
    /// read its level and reward list.
    /// </summary>
    CumulativeSpendForMedalRewardData m_curRewardData;

    /// <summary>
    /// Index of the next pool node that GetEmptyItemNode will hand out.
    /// </summary>
    int m_nUsePos;

	ActivityCenterUI_Control m_Control;

    /// <summary>
    /// Pool of icon nodes. It grows on demand and is never shrunk here; surplus nodes are only
    /// deactivated.
    /// </summary>
    List<MedalUI_MedalInfoCardEquipItem> m_ListItem = new List<MedalUI_MedalInfoCardEquipItem>();
    void Start()
    {
        // Parent control that sends the claim request. It is looked up in Start, so it is null
        // before Start has run.
        m_Control = NGUITools.FindInParents<ActivityCenterUI_Control>(gameObject);
        GlobalFunc.SetFont(gameObject);
    }

    public void InitMedalUseMoneyItem(CumulativeSpendForMedalRewardData mrd,int nIndex)
    {
        if (mrd == null)
        {
            Debug.Log("Init Medal Use Money Item Error: data is null");
            return;
        }

        m_curRewardData = mrd;

        // Index 0 stays null. Slot 1 gets the one-based tier number (nIndex 0 shows as 1) and slot
        // 2 gets the required amount.
        string[] strParamList = new string[3];
        strParamList[1] = (nIndex+1).ToString();
        strParamList[2] = mrd.m_nRequiredNum.ToString();
        // A cumulative type other than 1 or 2 leaves the condition label unchanged.
        if (AllActivityData.m_MedalSpendActivitiInfo.m_nCumulativeType == 1)
        {
            //当笔
            m_txtCondition.text = SystemTips.GetTipsContent("SpendReward_TargetLevOnlyM", strParamList);
        }
        else if (AllActivityData.m_MedalSpendActivitiInfo.m_nCumulativeType == 2)
        {
            //累计
            m_txtCondition.text = SystemTips.GetTipsContent("SpendReward_TargetLevTotal", strParamList);
        }

        // The button is enabled only when the amount reached so far covers this tier and the tier
        // is unclaimed. For example, 500 reached against 300 required and unclaimed enables it;
        // 200 against 300 does not.
        if (AllActivityData.m_MedalSpendActivitiInfo.m_nCumulativeAmount >= mrd.m_nRequiredNum && mrd.m_bHasReceived == false)
        {
            m_btnReward.isEnabled = true;
            m_txtBtn.effectStyle = UILabel.Effect.Outline;
        }
        else
        {
            m_btnReward.isEnabled = false;
            m_txtBtn.effectStyle = UILabel.Effect.None;
        }

        if (mrd.m_bHasReceived)
        {
            m_txtBtn.text = SystemTips.GetTipsContent("Activity_MedalHasGet");
        }
        else
        {
            m_txtBtn.text = SystemTips.GetTipsContent("Activity_MedalNotGet");
        }

        // Reset the cursor so this tier's icons reuse the pool from the first node.
        m_nUsePos = 0;
        for (int i = 0; i < mrd.m_listReward.Count; i++)
        {
            MedalUI_MedalInfoCardEquipItem tempItem = GetEmptyItemNode();
            if (tempItem != null)
            {
                MedalInfo medalInfo = MedalData.GetMedalInfo(mrd.m_listReward[i]);
                tempItem.InitEquipItem(medalInfo);
                // The medal type, cast to a byte, selects the title shown on the icon.
                tempItem.SetEquipTitle((byte)medalInfo.m_nType);
            }
        }
        // Nodes past the reward count are freed and hidden, and the cursor is reset. For example,
        // 3 rewards after a previous 5 hides nodes 3 and 4.
        FreeEmptyItemNode(mrd.m_listReward.Count);
        
    }

    MedalUI_MedalInfoCardEquipItem GetEmptyItemNode()
    {
        MedalUI_MedalInfoCardEquipItem returnObj = null;
        // When the cursor is past the end of the pool, clone the prefab and register the clone
        // with both the pool and the grid; otherwise reuse the pool node at the cursor.
        if (m_ListItem.Count <= m_nUsePos)
        {
            GameObject go = (GameObject)GameObject.Instantiate(m_preMedalIconItem.gameObject);
            if (go != null)
            {
                go.transform.localScale = Vector3.one;
                returnObj = go.GetComponent<MedalUI_MedalInfoCardEquipItem>();
                m_ListItem.Add(returnObj);
                m_Grid.AddItemToGrid(go);
            }
            else
            {
                Debug.LogError("ActivityUI_MedalUseMoneyItem GetEmptyItemNode, Instantiate return null object.");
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
            Debug.LogError("ActivityUI_MedalUseMoneyItem GetEmptyItemNode, returnObj can not be null.");
        }
        // The cursor advances even when no node was produced, so later calls keep their slot
        // numbering.
        m_nUsePos++;
        return returnObj;
    }

    public void FreeEmptyItemNode(int nPos)
    {
        m_nUsePos = 0;
        // A start position at or past the pool size leaves nothing to hide.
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

    public void FreeResources()
    {
        // Starting at zero frees and hides every icon node.
        FreeEmptyItemNode(0);
    }


    public void OnClick_GetReward()
	{
		if (m_Control == null)
		{
			Debug.LogError("ActivityUI_MedalUseMoneyItem OnClick_GetReward,m_Control can not be null.");
		}
        if (m_curRewardData == null)
		{
			Debug.LogError("ActivityUI_MedalUseMoneyItem OnClick_GetReward,m_curRewardData can not be null.");
		}

        // Confirmation is needed when at least one reward medal's type already has a medal on its
        // using position, shown by a nonzero id.
        bool bReplace = false;
        for (int i = 0; i < m_curRewardData.m_listReward.Count; i++)
        {
            MedalInfo medalInfo = MedalData.GetMedalInfo(m_curRewardData.m_listReward[i]);
            int nMedalID = MedalData.GetMedalIDOnUsingPos((byte)medalInfo.m_nType);
            if (nMedalID != 0)
            {
                bReplace = true;
                break;
            }
        }

        if (bReplace)
        {
            // In this case DoGetReward is handed to the yes/no box instead of running at once.
            TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Medal_ReplaceCheckEquipPos"), DoGetReward, null);
        }
        else
        {
            DoGetReward();
        }
	}
    void DoGetReward()
    {
        if (m_Control == null)
        {
            Debug.LogError("ActivityUI_MedalUseMoneyItem OnClick_GetReward,m_Control can not be null.");
        }
        if (m_curRewardData == null)
        {
            Debug.LogError("ActivityUI_MedalUseMoneyItem OnClick_GetReward,m_curRewardData can not be null.");
        }
        // Only the tier's level identifies the claim to the control.
        m_Control.RequestGetSpendForMedalReward(m_curRewardData.m_nLevel);
    }

}
