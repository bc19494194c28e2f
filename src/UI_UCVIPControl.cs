/*
 * Shows one row for each cached UC VIP level, and lets the player view a level's rewards or claim
 * them. When the window opens, UI_UCVIPControl rebuilds the rows from UCVIPData's level
 * dictionary, reuses pooled rows through DragpanelItemCache, and fills in the current-level label.
 * Each UCVIPRewardItem sends its own detail or claim request and starts a MsgWaitMgr wait for the
 * success or failure reply. When a claim succeeds, the window finds the active row for that level
 * and refreshes it from the status held in UCVIPData. A failed claim shows a tip, and the
 * first-recharge error also routes its OK button to the first-recharge window.
 */
using System.Collections.Generic;
using PrideLor.Client.Logic.VIP;
using PrideLor.Client.Network;
using PrideLor.Client.Network.VIP;
using PrideLor.Client.Common;
using UnityEngine;
using PrideLor.Client.Logic.Reward;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;

/// <summary>
/// One row of the UC VIP list, holding its level and the last claim status it applied to its
/// widgets.
/// </summary>
public class UCVIPRewardItem : DragpanelItem {
    [SerializeField]
    UILabel UCVIPItem_Title;
    [SerializeField]
    UIImageButton btn_getReward;
    [SerializeField]
    GameObject mHaveReward;

    private int mLevel;
    public int Level
    {
        get { return mLevel; }
    }
    /// <summary>
    /// Starts at the enum's zero value, and a pooled row keeps its old value when reused, because
    /// SetStatus only acts on a change.
    /// </summary>
    private UCVIPRewardStatus mStatus;

    public void InitUI(int level, UCVIPRewardStatus sta)
    {
        this.mLevel = level;
        // The level goes in as the second format argument, and the first slot is passed empty.
        UCVIPItem_Title.text = SystemTips.GetTipsContent("UcVIPPricilege_Item_Title", new string[] { string.Empty, this.mLevel + "" });

        SetStatus(sta);
    }

    //更新
    public void RefreshItem(UCVIPRewardStatus sta)
    {
        this.SetStatus(sta);
    }

    /// <summary>
    /// 设置领取状态
    /// </summary>
    void SetStatus(UCVIPRewardStatus sta)
    {
        // A status equal to the stored one changes nothing, so repeated refreshes with the same
        // value leave the widgets untouched.
        if(this.mStatus != sta)
        {
            switch(sta)
            {
                // CantReward and CanReward both show the claim button and hide the claimed marker,
                // and only HaveReward swaps them.
                case UCVIPRewardStatus.CantReward:
                    mHaveReward.SetActive(false);
                    btn_getReward.gameObject.SetActive(true);
                    break;
                case UCVIPRewardStatus.CanReward:
                    mHaveReward.SetActive(false);
                    btn_getReward.gameObject.SetActive(true);
                    break;
                case UCVIPRewardStatus.HaveReward:
                    mHaveReward.SetActive(true);
                    btn_getReward.gameObject.SetActive(false);
                    break;
            }

            this.mStatus = sta;
        }
    }

    void OnClick_viewDetails()
    {
        // If the level's reward items are already cached, the reward window opens at once with the
        // level and low level as reserved strings; otherwise the details are requested from the
        // server.
        UCVIPInfo info = UCVIPData.getInstance().GetUCVIPInfo(mLevel);
        if (info!=null && info.mRewardItems!=null)
        {
            RewardWndParam PostData = new RewardWndParam();
            
            string[] resData = {info.mLevel+"",info.mLowLevel+""};
            PostData.m_ReservedData = resData;
            PostData.m_type = RewardWndType.UCVIPReward;
            PostData.SetReward<RewardItemElem>(info.mRewardItems);
            UIMgr.ShowUISync(UIFlag.ui_reward, PostData);
        }
        else
        {
            // This row does not handle the detail reply; it only sends the request and waits for
            // either reply type.
            NetworkMgr.SendMsg(new GameMsg_C2S_GetUCVIPRewardDetail { UCVIPlevel = mLevel });
            MsgWaitMgr.StartWaiting(
                new GameMsgType[] { GameMsgType.MSG_S2C_GetUCVIPRewardDetailSuc, GameMsgType.MSG_S2C_GetUCVIPRewardDetailFail });
        }
    }
    void OnClick_getReward()
    {
        // The row's look does not change here, and it updates only when the window's success
        // handler calls RefreshItem.
        NetworkMgr.SendMsg(new GameMsg_C2S_GetUCVIPReward() { UCVIPlevel = mLevel });
        MsgWaitMgr.StartWaiting(
            new GameMsgType[] { GameMsgType.MSG_S2C_GainUCVIPRewardSuc, GameMsgType.MSG_S2C_GainUCVIPRewardFail });
    }
}

/// <summary>
/// UC VIP 奖励
/// </summary>
public class UI_UCVIPControl : UIWnd
{
    [SerializeField]
    UISimpleGrid mGrid;

    [SerializeField]
    GameObject UCVIP_Item;

    [SerializeField]
    UILabel mcurrentLevel;

    DragpanelItemCache<UCVIPRewardItem> m_ItemCache;


    #region overrides
    public override UIFlag UIID
    {
        get
        {
            return UIFlag.ui_ucvipreward;
        }
    }

    // Use this for initialization
    void Start()
    {

        // Only claim replies are handled by the window; detail replies are not registered here.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GainUCVIPRewardSuc, OnGetUCVIPExpRewardSuc);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GainUCVIPRewardFail, OnGetUCVIPExpRewardFail);   
    }
    //打开ucvip窗口
    public override void OnShowWnd(WndData wndData)
    {
        // Rows are rebuilt on every show, so statuses changed elsewhere are picked up before the
        // level label is set.
        InitUI();
        mcurrentLevel.text = UCVIPData.getInstance().UCVIPLevel+"";
        base.OnShowWnd(wndData);
    }

    private void HideAll()
    {
       if(this.m_ItemCache!=null)
       {
           // Returns every occupied row to the pool so that InitUI can occupy them again from the
           // start.
           this.m_ItemCache.ResetCache();
       }
    }

    void InitUI()
    {
        if (m_ItemCache == null)
        {
            // The cache is created once and then reused on later shows.
            m_ItemCache = new DragpanelItemCache<UCVIPRewardItem>(UCVIP_Item, mGrid);
        }

        HideAll();

        SortedDictionary<int, UCVIPInfo> infoDic = UCVIPData.getInstance().UCVIPCacheDic;
        // SortedDictionary enumerates keys in ascending order, so the rows appear from the lowest
        // level to the highest.
        foreach (int level in infoDic.Keys)
        {
            UCVIPInfo info = infoDic[level];
            if(info != null)
            {
                UCVIPRewardItem rw = m_ItemCache.OccupyItem();  //需要时才实例化
                rw.gameObject.SetActive(true);
                if(rw!=null)
                {
                    rw.InitUI(info.mLevel, info.mStatus);
                }
            }
            else
            {
                // A null entry is logged and gets no row, so the row count can be lower than the
                // dictionary count.
                Debug.LogError("cant find UCVIPInfo,level = "+level);
            }
        }
    }

    void  OnGetUCVIPExpRewardSuc(GameMsgBase msg)
    {
        // Any other message type fails the cast and is ignored.
        GameMsg_S2C_GetUCVIPRewardSuc recMsg = msg as GameMsg_S2C_GetUCVIPRewardSuc;
        if(recMsg!=null)
        {
            for(int i=0,count=m_ItemCache.ItemList.Count;i<count;i++)
            {
                UCVIPRewardItem item = m_ItemCache.ItemList[i];             
                if (item != null)
                {
                    // Inactive rows are skipped because a row returned to the pool can still hold
                    // the level from an earlier show.
                    if(item.gameObject.activeSelf)
                    {
                        // For example, a success reply for level 3 refreshes only the visible
                        // level-3 row with UCVIPData's current status for level 3, then stops
                        // searching.
                        if(recMsg.mLevel == item.Level)
                        {
                            UCVIPInfo info = UCVIPData.getInstance().GetUCVIPInfo(item.Level);
                            if (info != null)
                            {
                                item.RefreshItem(info.mStatus);
                                break;
                            }
                        }
                    }
                }
                else
                {
                    Debug.LogError("UI_UCVIPControl OnGetUCVIPExpRewardSuc failed.UCVIPRewardItem can not be null.");
                }
            }
        }
    }

    void OnGetUCVIPExpRewardFail(GameMsgBase msg)
    {
        GameMsg_S2C_GetUCVIPRewardFail recMsg = msg as GameMsg_S2C_GetUCVIPRewardFail;
        if(recMsg!=null)
        {
            // Only this error key gets an OK callback, and any other error shows its tip with no
            // follow-up action.
            if (recMsg.errorStr.Equals("Did_not_complete_the_first_recharge_can_not_receive_awards"))//没有完成首冲
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(recMsg.errorStr), OnClickTipsOK);
            }
            else
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(recMsg.errorStr), null);
            }
        }
    }
    private void OnClickTipsOK()
    {
        // Opens the first-recharge window and then closes this one.
        UIMgr.ShowUISync(UIFlag.ui_firstrecharge, null);
        UIMgr.HideUI(UIID);
    }

    //点击关闭
    private void OnClickClose()
    {
        UIMgr.HideUI(UIID);
    }

    #endregion
}
