/*
 * Shows the first reward tier of a medal-spending activity. It fills the labels from
 * AllActivityData, enables the claim button while that tier is unreceived, and lays out one medal
 * preview card per reward id. If MedalData.CheckEmptyIDs reports any ids, those are requested from
 * the server instead. The reply handler registered in Start then reruns InitMedalPackage so the
 * cards can be built. Cards come from a pool that is reused across refreshes: m_nUsePos counts how
 * many are taken in the current pass, and the rest are freed and hidden.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Medal;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Network.Medal;
using PrideLor.Client.Data.Tips;
using UnityEngine;

public class ActicityUI_SpendForMedalReward : NetMonoBehaviour
{
    /// <summary>
    /// Counts every reward tier in the activity info, although the view itself only displays tier
    /// 0.
    /// </summary>
    public int MaxPage { get { return AllActivityData.m_MedalSpendActivitiInfo.m_listReward.Count; } }

    [SerializeField]	//ActivityCenterUI_Control脚本用于请求领取奖励
    private ActivityCenterUI_Control m_Control;

    //活动的标题
    [SerializeField]
    private UILabel m_ActiveTitle;
    //活动的内容
    [SerializeField]
    private UILabel m_ActiveContent;
    //活动的时间
    [SerializeField]
    private UILabel m_ActiveTime;
    //消费宝典的值
    [SerializeField]
    private UILabel m_txtCurValue;
	//领取的按钮
    [SerializeField]
    private UIImageButton m_btnGet;

    [SerializeField]
    private UISimpleGrid m_Grid;
    [SerializeField]	//预制的宝典预览
    private MedalUI_MedalInfoCardEquipItem m_preItem;
	//用掉节点池的几个宝典预览
    private int m_nUsePos;	
	//节点池
    private List<MedalUI_MedalInfoCardEquipItem> m_ListItem =
        new List<MedalUI_MedalInfoCardEquipItem>();
	
    void Start()
    {
        //添加返回宝典的消息
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GET_MEDALINFO, OnMsg_GetMedalInfo);
    }

    //返回宝典信息
    public void OnMsg_GetMedalInfo(GameMsgBase msg)
    {
        // Reruns the whole initialisation; on this pass the medal ids the request asked for are
        // checked again before any cards are built.
        InitMedalPackage();
    }

    /// <summary>
    /// 初始化宝典界面
    /// </summary>
    public void InitMedalPackage()
    {
        // Nothing is shown until the activity info has arrived.
        if (AllActivityData.m_MedalSpendActivitiInfo == null) return;
        m_ActiveTitle.text = AllActivityData.m_MedalSpendActivitiInfo.m_strTitle;
        m_ActiveContent.text = AllActivityData.m_MedalSpendActivitiInfo.m_strContent;
        // Open and close times are converted by CommonFunc from the integer second count it takes
        // and formatted as yyyy-MM-dd, then substituted into the tips template.
        m_ActiveTime.text = SystemTips.GetTipsContent("SpendReward_AcitveTime",
                                  null,
                                  CommonFunc.GetDateTimeByInt32From1970(
                                      (int)AllActivityData.m_MedalSpendActivitiInfo.m_nOpenTime).ToString("yyyy-MM-dd"),
                                  CommonFunc.GetDateTimeByInt32From1970(
                                      (int)AllActivityData.m_MedalSpendActivitiInfo.m_nCloseTime).ToString("yyyy-MM-dd"));

        //因为目前都只有一种宝典 我这里就这么做了
        if (AllActivityData.m_MedalSpendActivitiInfo == null ||
            AllActivityData.m_MedalSpendActivitiInfo.m_listReward.Count == 0) return;

        // Only the first tier is shown, and OnClickGetBtn claims that same tier.
        CumulativeSpendForMedalRewardData mrd = AllActivityData.m_MedalSpendActivitiInfo.m_listReward[0];

        m_txtCurValue.text = SystemTips.GetTipsContent("SpendReward_MySpendOnlyM", null, mrd.m_nRequiredNum.ToString());
        // Once the tier is marked received, the claim button stays disabled on every refresh.
        m_btnGet.isEnabled = !mrd.m_bHasReceived;

        // For example, with reward ids [a, b, c]: an empty result builds the three cards at once,
        // while a result of [b] sends a request for b and builds nothing until the reply arrives.
        List<int> listid = MedalData.CheckEmptyIDs(mrd.m_listReward);
        if (listid.Count == 0)
        {
            CreateRewardList(mrd);
        }
        else
        {
            //获取宝典信息，发送消息获取宝典信息
            GameMsg_C2S_GetMedalInfo waitMedalMsg = new GameMsg_C2S_GetMedalInfo() { m_ListIDs = new List<int>(listid) };
            NetworkMgr.SendMsg(waitMedalMsg);
            // Waits on the same message type that Start registered OnMsg_GetMedalInfo for.
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GET_MEDALINFO);
        }
    }

    private void CreateRewardList(CumulativeSpendForMedalRewardData mrd)
    {
        // Starts the pass at pool slot 0, so existing cards are reused before new ones are made.
        m_nUsePos = 0;
        // Each reward id takes the next pool card in order, so card i shows reward i.
        for (int i = 0; i < mrd.m_listReward.Count; i++)
        {
            MedalUI_MedalInfoCardEquipItem mcei = GetEmptyItemNode();
            if (mcei != null)
            {
                MedalInfo mi = MedalData.GetMedalInfo(mrd.m_listReward[i]);
                if (mcei != null) mcei.InitEquipItem(mi);
            }
        }

        //释放剩余的Item节点 回节点池
        FreeEmptyItemNode(mrd.m_listReward.Count);
    }

    /// <summary>
    /// 获取空闲的宝典预览节点
    /// </summary>
    /// <returns>宝典预览节点</returns>
    private MedalUI_MedalInfoCardEquipItem GetEmptyItemNode()
    {
        MedalUI_MedalInfoCardEquipItem returnObj = null;
        // The pool grows only when every existing card is already taken in this pass; with 2
        // pooled cards, the third request instantiates a new one.
        if (m_ListItem.Count <= m_nUsePos)
        {
            // New cards are cloned from the prefab preview, added to the pool and then parented
            // into the grid.
            GameObject gameObject = (GameObject)Instantiate(m_preItem.gameObject);

            if (gameObject != null)
            {
                gameObject.transform.localScale = Vector3.one;
                returnObj = gameObject.GetComponent<MedalUI_MedalInfoCardEquipItem>();
                m_ListItem.Add(returnObj);
                m_Grid.AddItemToGrid(gameObject);
            }
            else
            {
                Debug.LogError("ActicityUI_SpendForMedalReward GetEmptyItemNode, Instantiate return null object.");
            }
        }
        else
        {
            // Reuses a pooled card; it is reactivated below because an earlier FreeEmptyItemNode
            // may have hidden it.
            returnObj = m_ListItem[m_nUsePos];
        }

        if (returnObj != null)
        {
            returnObj.gameObject.SetActive(true);
        }
        else
        {
            Debug.LogError("ActicityUI_SpendForMedalReward GetEmptyItemNode, returnObj can not be null.");
        }
        // The cursor advances after every request, including one whose card came back null.
        m_nUsePos++;
        return returnObj;
    }

    /// <summary>
    /// 释放剩余的宝典预览节点
    /// </summary>
    public void FreeEmptyItemNode(int nPos)
    {
        // Resets the cursor for the next layout pass; pooled cards are kept for reuse rather than
        // destroyed.
        m_nUsePos = 0;
        // Nothing is hidden when the pool holds no more cards than nPos.
        if (nPos >= m_ListItem.Count) return;
        for (int i = nPos; i < m_ListItem.Count; i++ )
        {
            // Each surplus card releases its resources first and is then deactivated.
            m_ListItem[i].FreeResources();
            m_ListItem[i].gameObject.SetActive(false);
        }

    }

    /// <summary>
    /// 领取的按钮的点击
    /// </summary>
    private void OnClickGetBtn()
    {
        // Claims tier 0 by passing its level to the activity centre control, which sends the
        // request.
        CumulativeSpendForMedalRewardData mrd = AllActivityData.m_MedalSpendActivitiInfo.m_listReward[0];
        m_Control.RequestGetSpendForMedalReward(mrd.m_nLevel);
    }
}
