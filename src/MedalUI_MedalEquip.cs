/*
 * Drives the medal equip panel, where the player picks up to three owned medals to show.
 * ShowMedalUsingPage shows the medal score, asking the server only if MedalData lacks it, and
 * builds the paged list of owned medals. In hook mode clicks toggle medals in a working selection
 * copied from MedalData.ListMedalOnShow. Finishing sends that selection and reloads the page on
 * the reply; cancelling restores the copy. Score, rule text and medal info each follow a
 * cached-or-request pattern, and Start registers the reply handlers.
 */
using System.Collections.Generic;
using UnityEngine;

using PrideLor.Client.Network;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network.Medal;
using PrideLor.Client.Logic.Medal;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;

public class MedalUI_MedalEquip : NetMonoBehaviour
{
    [SerializeField]
    private MedalUI_MedalEquipList m_medalEquipList;
    [SerializeField]
    private int m_nItemCount;
    [SerializeField]
    private GameObject m_btnOpenHookModel;
    [SerializeField]
    private GameObject m_btnFinishHookModel;
    [SerializeField]
    private GameObject m_btnCancelHookModel;
    [SerializeField]
    private UILabel m_LblScore;
    [SerializeField]
    private Glob_HelpCtrl m_RuleCtrl;
    /// <summary>
    /// Pages of owned medals, derived in InitEquipList.
    /// </summary>
    private int m_nMaxPage;
    /// <summary>
    /// True while selecting medals to show; the three mode buttons and the items' hook overlays
    /// follow it.
    /// </summary>
    private bool m_isHookModel = false;
    /// <summary>
    /// Working copy of the shown medal IDs, edited by clicks and sent on finish; ListSelect returns
    /// this same list, not a copy.
    /// </summary>
    private List<int> m_listSelectItems = new List<int>();

    public int MaxPage
    {
        get { return m_nMaxPage; }
    }

    public int ItemCount
    {
        get { return m_nItemCount; }
    }

    public bool IsHookModel
    {
        get { return m_isHookModel; }
    }

    public List<int> ListSelect
    {
        get { return m_listSelectItems; }
    }
    void Start()
    {
        // 增加消息监听
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MEDAL_ACT_INFO, OnMsg_GetEquipList);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GET_MEDALINFO, OnMsg_GetMedalInfo);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MEDAL_SHOW, OnMsg_SetMedalShow);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GetMedalScore, OnGetMedalScore);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_MEDALSCORE_DESCRIBE, OnGetMedalScoreDescribe);
    }
    //处理请求勋章积分
    void OnGetMedalScore(GameMsgBase Msg)
    {
        ShowMedalScore();
    }

    void ShowMedalScore()
    {
        // Reads the score cached in MedalData; the score reply handler calls this once the cache
        // is filled.
        m_LblScore.text = MedalData.MedalScore.ToString();
    }
    //处理获得勋章积分规则
    void OnGetMedalScoreDescribe(GameMsgBase Msg)
    {
        ShowRule();
    }
    /// <summary>
    /// 刷新勋章界面的勋章
    /// </summary>
    /// <param name="msg"></param>
    void OnMsg_GetMedalInfo(GameMsgBase msg)
    {
        // Info for medals the page was missing has arrived, so the current page is reloaded.
        m_medalEquipList.RefreshMedalEquipList();
    }
    /// <summary>
    /// 回复勋章使用消息
    /// </summary>
    /// <param name="msg"></param>
    void OnMsg_GetEquipList(GameMsgBase msg)
    {
        InitEquipList();
    }
    /// <summary>
    /// 回复设置显示
    /// </summary>
    /// <param name="msg"></param>
    void OnMsg_SetMedalShow(GameMsgBase msg)
    {
        m_medalEquipList.RefreshMedalEquipList();
    }

    /// <summary>
    ///  显示勋章使用界面界面
    /// </summary>
    public void ShowMedalUsingPage()
    {
        // The score request runs alongside the list build; InitEquipList is called either way.
        if (MedalData.HasGetScore)
        {
            ShowMedalScore();
        }
        else
        {
            GameMsg_C2S_GetMedalScore msg = new GameMsg_C2S_GetMedalScore();
            NetworkMgr.SendMsg(msg);
            // 开始等待服务器回应
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GetMedalScore);
        }
        InitEquipList();
    }

    public void InitEquipList()
    {
        // A copy, so toggles edit only this panel's selection and not MedalData's list.
        m_listSelectItems = new List<int>(MedalData.ListMedalOnShow);
        // Ceiling division: 7 owned medals with ItemCount 3 give (7 + 2) / 3 = 3 pages; ItemCount
        // must be nonzero.
        m_nMaxPage = (MedalData.AlreadyHasCount + ItemCount - 1) / ItemCount;
        EnableHookModelBtns(false);
        m_isHookModel = false;
        // Rebuilding the list leaves hook mode off, matching the flag and buttons set above.
        m_medalEquipList.InitMedalEquip();
    }
    /// <summary>
    /// 点击勋章按钮的响应
    /// </summary>
    /// <param name="nKey"></param>
    public void ClickMedalItemHookBtn(int nKey)
    {
        // A selected medal can always be removed; an unselected one is added only below the cap.
        if (m_listSelectItems.Contains(nKey))
        {
            m_listSelectItems.Remove(nKey);
            m_medalEquipList.EnableHookIcon(nKey, false);
        }
        else
        {
            // Example: with IDs 5, 9 and 12 selected, clicking 20 shows the cap tip and changes
            // nothing, while clicking 9 removes it and frees a slot.
            if (m_listSelectItems.Count < 3)
            {
                m_listSelectItems.Add(nKey);
                m_medalEquipList.EnableHookIcon(nKey, true);
            }
            else
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Medal_AlreadySelect3"));
            }
        }
    }
    /// <summary>
    /// 当前是否在选择移料
    /// </summary>
    /// <param name="nKey"></param>
    /// <returns></returns>
    public bool CheckMedalIsInSelectList(int nKey)
    {
        if (m_listSelectItems.Contains(nKey))
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// 点击进入勋章移料模式按钮的响应
    /// </summary>
    public void OnClick_OpenHookModel()
    {
        m_isHookModel = true;
        // The list turns on the hook overlays, and the open button gives way to finish and cancel.
        m_medalEquipList.EnableHookModel(m_isHookModel);
        EnableHookModelBtns(m_isHookModel);
    }
    /// <summary>
    /// 点击完成移料的响应
    /// </summary>
    public void OnClick_FinishHookModel()
    {
        m_isHookModel = false;
        m_medalEquipList.EnableHookModel(m_isHookModel);
        EnableHookModelBtns(m_isHookModel);

        if (m_listSelectItems.Equals(MedalData.ListMedalOnShow))
        {
            return;
        }

        GameMSg_C2S_SetMedalShow msg = new GameMSg_C2S_SetMedalShow();
        // The message gets its own copy, so it and the panel don't share one list.
        msg.m_listIDs = new List<int>(m_listSelectItems);
        NetworkMgr.SendMsg(msg);
        // The MSG_S2C_MEDAL_SHOW reply reaches OnMsg_SetMedalShow, which reloads the current page.
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_MEDAL_SHOW);
    }
    /// <summary>
    /// 点击取消勋章模式按钮的响应
    /// </summary>
    public void OnClick_CancelHookModel()
    {
        m_isHookModel = false;
        m_medalEquipList.EnableHookModel(m_isHookModel);
        EnableHookModelBtns(m_isHookModel);
        // Drops unsent toggles by recopying the shown list, then reloads the page so hook icons
        // match it.
        m_listSelectItems = new List<int>(MedalData.ListMedalOnShow);
        m_medalEquipList.RefreshMedalEquipList();
    }
    /// <summary>
    /// 勋章规则
    /// </summary>
    void OnClick_Rule()
    {
        // The rule text is requested only until MedalData has it; after that it is shown without a
        // request.
        if (MedalData.HasGetDescribe)
        {
            ShowRule();
        }
        else
        {
            GameMsg_C2S_MedalScoreDescribe msg = new GameMsg_C2S_MedalScoreDescribe();
            NetworkMgr.SendMsg(msg);
            // 开始等待服务器回应
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_MEDALSCORE_DESCRIBE);
        }
    }

    /// <summary>
    /// 显示勋章规则
    /// </summary>
    void ShowRule()
    {
        // The help panel gets only the cached rule text, with null as the first argument.
        m_RuleCtrl.SetHelp(null, MedalData.ScoreDescribe);
        m_RuleCtrl.Show();
    }

    private void EnableHookModelBtns(bool isEnable)
    {
        // The open button is visible exactly when finish and cancel are hidden, and the other way
        // round.
        m_btnOpenHookModel.SetActive(!isEnable);
        m_btnFinishHookModel.SetActive(isEnable);
        m_btnCancelHookModel.SetActive(isEnable);
    }
    /// <summary>
    /// 清空资源
    /// </summary>
    public void ClearAllEquipResources()
    {
        m_medalEquipList.FreeResources();
    }
}
