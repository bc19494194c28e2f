/*
 * Switches the personal board between three pages (personal info, dance group and wedding info)
 * and keeps the page buttons in step with whether the player has a dance group or a couple. Each
 * page handler clears and deactivates the other two panels, then activates and initialises its own
 * panel and sets the character view to full body or face only. Refresh calls from outside reach a
 * panel only while its GameObject is active. The back and show buttons enable each other in turn,
 * tell the main control to hide or show the big board, and send a matching FSM event. The back
 * path also clears every panel.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic.DanceGroup;
using System.Collections.Generic;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;
using UnityEngine;

public class PersonalBoard_BoardControl : MonoBehaviour
{
    /// <summary>
    /// Taken from the main control; the dance-group panel passes it when it opens the
    /// my-dance-group UI.
    /// </summary>
    public UIFlag BelongUIID
    {
        get { return m_MainControl.BelongUIID; }
    }
    
    #region 编辑器参数
    // 用于控制贴图界面
    [SerializeField]
    private PlayMakerFSM m_FsmBoard;

    //主控
    [SerializeField]
    private PersonalBoard_MainControl m_MainControl;

    //个人信息
    [SerializeField]
    private PersonalBoard_PersonInfo m_PersonInfo;

    //舞团信息
    [SerializeField]
    private PersonalBoard_DanceGroupInfo m_DanceGroupInfo;

    // 婚期信息
    [SerializeField]
    private PersonalBoard_WeddingInfo m_WeddingInfo;

    //隐藏功能控制
    [SerializeField]
    private PersonalBoard_ShowControl m_ShowControl;

    /// <summary>
    /// The page checkboxes. The dance-group and wedding ones are hidden whenever the player has no
    /// dance group or no couple; see ArrangeDanceGroupBtn and ArrangeWeddingInfoBtn.
    /// </summary>
    [SerializeField]
    private UICheckboxExtern m_CheckboxPersonInfo;
    [SerializeField]
    private UICheckboxExtern m_CheckboxDanceGroup;
    [SerializeField]
    private UICheckboxExtern m_CheckboxWeddingInfo;

    /// <summary>
    /// Shown in place of the matching checkbox when its data is missing; clicking one leads to
    /// OnClickDanceGroupBlock or OnClickWeddingInfoBlock.
    /// </summary>
    [SerializeField]
    private UIButtonMessage m_BtnMsgDanceGroupBlock;
    [SerializeField]
    private UIButtonMessage m_BtnMsgWeddingInfoBlock;

    /// <summary>
    /// Always enabled opposite each other: OnClickShowBtn disables show and enables hide, and
    /// OnClickBackBtn reverses that.
    /// </summary>
    [SerializeField]
    private UIImageButton m_BtnShowBoard;
    [SerializeField]
    private UIImageButton m_BtnHideBoard;
    #endregion

    // 是否需要立即刷新UI.显示舞团信息时可能还没有相关信息返回
    private bool    m_bNeedRefreshUI = false;

    /// <summary>
    /// 初始化面板
    /// </summary>
    public void InitBoard()
    {
        // If the person-info box is already checked, the page is shown by calling its handler
        // directly; otherwise CheckedInstantly turns the box on.
        if (m_CheckboxPersonInfo.isChecked)
        {
            OnCheckPersonInfo(true);
        }
        else
        {
            m_CheckboxPersonInfo.CheckedInstantly = true;
        }
        
        // Button visibility is worked out again on every init, because dance-group and couple
        // state can change between openings.
        ArrangeDanceGroupBtn();
        ArrangeWeddingInfoBtn();
    }

    /// <summary>
    /// 刷新个人信息
    /// </summary>
    public void RefreshBoard()
    {
        // An inactive person panel is skipped; it gets fresh data from InitPersonInfo when its
        // page is next shown.
        if (m_PersonInfo.gameObject.activeSelf)
        {
            m_PersonInfo.RefreshUI();
        }
    }

    /// <summary>
    /// 清除面板
    /// </summary>
    public void ClearBoard()
    {
        // Resetting the flag means the next person page opens without the extra RefreshUI pass.
        m_bNeedRefreshUI = false;
        m_PersonInfo.ClearPersonInfo();
        m_DanceGroupInfo.ClearDanceGroupInfo();
        m_WeddingInfo.ClearWeddingInfo();
    }

    /// <summary>
    /// Only the wedding texture is released; the other wedding data stays until ClearBoard.
    /// </summary>
    public void ClearTexture()
    {
        m_WeddingInfo.ClearWeddingTex();
    }

    /// <summary>
    /// 隐藏面板
    /// </summary>
    public void HideBoard()
    {
        // Runs the full back-button path, so the panels are cleared and the show/hide buttons are
        // swapped as well.
        OnClickBackBtn();
    }

    /// <summary>
    /// 隐藏舞团信息
    /// </summary>
    public void HideDanceGroupInfo()
    {
        // Returns to the person page the same way InitBoard does, but only the dance-group button
        // is rearranged.
        if (m_CheckboxPersonInfo.isChecked)
        {
            OnCheckPersonInfo(true);
        }
        else
        {
            m_CheckboxPersonInfo.CheckedInstantly = true;
        }

        ArrangeDanceGroupBtn();
    }
    
    /// <summary>
    /// 显示舞团信息
    /// </summary>
    public void ShowDanceGroupInfo()
    {
        // Reached from OnCheckDanceGroup once the group data is loaded. The other two panels are
        // cleared before being deactivated, so their textures and effects are not left behind.
        ArrangeDanceGroupBtn();

        if (m_PersonInfo.gameObject.activeSelf)
        {
            m_PersonInfo.ClearPersonInfo();
            m_PersonInfo.gameObject.SetActive(false);
        }
        
        if (m_WeddingInfo.gameObject.activeSelf)
        {
            m_WeddingInfo.ClearWeddingInfo();
            m_WeddingInfo.gameObject.SetActive(false);
        }
        
        m_DanceGroupInfo.gameObject.SetActive(true);
        m_DanceGroupInfo.InitDanceGroupInfo();     
        
        m_ShowControl.ShowAllBody();
    }

    /// <summary>
    /// 隐藏婚期信息
    /// </summary>
    public void HideWeddingInfo()
    {
        // Same return to the person page as HideDanceGroupInfo, but only the wedding button is
        // rearranged.
        if (m_CheckboxPersonInfo.isChecked)
        {
            OnCheckPersonInfo(true);
        }
        else
        {
            m_CheckboxPersonInfo.CheckedInstantly = true;
        }

        ArrangeWeddingInfoBtn();
    }

    /// <summary>
    /// 显示婚期信息
    /// </summary>
    public void ShowWeddingInfo()
    {
        // Only the button state is updated here; the wedding panel itself is opened by
        // OnCheckWeddingInfo.
        ArrangeWeddingInfoBtn();
    }

    /// <summary>
    /// 刷新姓名
    /// </summary>
    public void RefreshName()
    {
        // This and the following Refresh methods each forward one field refresh to the person
        // panel, and only while that panel is visible.
        if (m_PersonInfo.gameObject.activeSelf)
        {
            m_PersonInfo.RefreshName();
        }
    }

    /// <summary>
    /// 刷新个性签名
    /// </summary>
    public void RefreshSignature()
    {
        if (m_PersonInfo.gameObject.activeSelf)
        {
            m_PersonInfo.RefreshSignature();
        }
    }

    /// <summary>
    /// 刷新等级
    /// </summary>
    public void RefreshLevel()
    {
        if (m_PersonInfo.gameObject.activeSelf)
        {
            m_PersonInfo.RefreshLevel();
        }
    }

    /// <summary>
    /// 刷新收藏
    /// </summary>
    public void RefreshColliect()
    {
        // Forwards to the person panel's RefreshCollect.
        if (m_PersonInfo.gameObject.activeSelf)
        {
            m_PersonInfo.RefreshCollect();
        }
    }

    /// <summary>
    /// 刷新当前头衔
    /// </summary>
    public void RefreshBrilliant()
    {
        if (m_PersonInfo.gameObject.activeSelf)
        {
            m_PersonInfo.RefreshBrilliant();
        }
    }

    /// <summary>
    /// 刷新能量币
    /// </summary>
    public void RefreshGene()
    {
        if (m_PersonInfo.gameObject.activeSelf)
        {
            m_PersonInfo.RefreshGene();
        }
    }

    /// <summary>
    /// 刷新星座
    /// </summary>
    public void RefreshConstellation()
    {
        if (m_PersonInfo.gameObject.activeSelf)
        {
            m_PersonInfo.RefreshConstellation();
        }
    }

    /// <summary>
    /// 刷新头像
    /// </summary>
    public void RefreshPhoto()
    {
        if (m_PersonInfo.gameObject.activeSelf)
        {
            m_PersonInfo.RefreshPhoto();
        }
    }

    /// <summary>
    /// 刷新舞团信息
    /// </summary>
    public void RefreshDanceGroupInfo()
    {
        // The button is rearranged even when the page is hidden, since joining or leaving a group
        // changes which control is shown.
        ArrangeDanceGroupBtn();

        if (m_DanceGroupInfo.gameObject.activeSelf)
        {
            m_DanceGroupInfo.InitDanceGroupInfo();
        }
    }

    /// <summary>
    /// 刷新舞团简介
    /// </summary>
    public void RefreshDanceGroupProfile()
    {
        // The panel's cached group info is set while the page is shown and nulled by
        // ClearDanceGroupInfo, so this call is made only when the panel is active.
        if (m_DanceGroupInfo.gameObject.activeSelf)
        {
            m_DanceGroupInfo.RefreshProfile();
        }
    }

    public void CloseNewTips()
    {
		// Hides the medal tips on the main control.
		m_MainControl.HideMedalTips();
    }

    /// <summary>
    /// 处理舞团按钮是否显示
    /// </summary>
    private void ArrangeDanceGroupBtn()
    {
        // Exactly one of the block button and the checkbox is active at any time.
        if (MyDanceGroupData.HasDanceGroup)
        {
            m_BtnMsgDanceGroupBlock.gameObject.SetActive(false);
            m_CheckboxDanceGroup.gameObject.SetActive(true);
        }
        else
        {
            m_BtnMsgDanceGroupBlock.gameObject.SetActive(true);
            m_CheckboxDanceGroup.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 处理婚期信息按钮是否显示
    /// </summary>
    private void ArrangeWeddingInfoBtn()
    {
        // Uses the same rule as ArrangeDanceGroupBtn, keyed on the couple flag.
        if (PrideLor.Client.Logic.Couple.CoupleData.m_HasCouple)
        {
            m_BtnMsgWeddingInfoBlock.gameObject.SetActive(false);
            m_CheckboxWeddingInfo.gameObject.SetActive(true);
        }
        else
        {
            m_BtnMsgWeddingInfoBlock.gameObject.SetActive(true);
            m_CheckboxWeddingInfo.gameObject.SetActive(false);
        }
    }

    #region 切换页面
    // 个人信息页面
    private void OnCheckPersonInfo(bool isChecked)
    {
        // Unchecking does nothing; the switch is done by the handler of the box that became
        // checked.
        if (isChecked)
        {
            m_DanceGroupInfo.ClearDanceGroupInfo();
            m_DanceGroupInfo.gameObject.SetActive(false);

            m_WeddingInfo.ClearWeddingInfo();
            m_WeddingInfo.gameObject.SetActive(false);

            m_PersonInfo.gameObject.SetActive(true);
            m_PersonInfo.InitPersonInfo();

            // The flag is set by a visit to the dance-group or wedding page and stays true until
            // ClearBoard, so each later return forces a full RefreshUI.
            if (m_bNeedRefreshUI)
            {
                m_PersonInfo.RefreshUI();
            }
            
            m_ShowControl.ShowAllBody();
        }
    }
    /// <summary>
    /// 重新创建角色显示
    /// </summary>
    public void ReCreateBoard()
    {
        // Hiding and then showing the player rebuilds the character display.
        if (m_ShowControl != null)
        {
            m_ShowControl.ShowPlayer(false);
            m_ShowControl.ShowPlayer(true);
        }
    }
    // 舞团信息页面
    private void OnCheckDanceGroup(bool isChecked)
    {
        if (isChecked)
        {
            // Without a dance group nothing happens; the block button normally stands in this
            // checkbox's place.
            if (MyDanceGroupData.HasDanceGroup)
            {
                // The flag is set before the data arrives, so returning to the person page later
                // still refreshes.
                m_bNeedRefreshUI = true;

                // If LoadOverMyDanceInfo is positive, the page opens at once. Otherwise a request
                // is sent with the personal-board click place, and a wait is started for the S2C
                // MyDanceGroup reply.
                if (MyDanceGroupData.LoadOverMyDanceInfo > 0)
                {
                    ShowDanceGroupInfo();
                }
                else
                {
                    PrideLor.Client.Network.NetworkMgr.SendMsg(new PrideLor.Client.Network.DanceGroup.GameMsg_C2S_RequestMyDanceGroup() { m_ClickPlace = (ushort)PrideLor.Client.Network.DanceGroup.EnumDanceGroupIconClickPlace.PersonalBoard });
                    PrideLor.Client.Logic.Loading.MsgWaitMgr.StartWaiting(PrideLor.Client.Network.GameMsgType.GameMsg_S2C_MyDanceGroup);
                }
            }
        }
    }
    // 婚期信息页面
    private void OnCheckWeddingInfo(bool isChecked)
    {
        if (isChecked)
        {
            // The couple state is not checked here; the wedding checkbox is only visible when
            // ArrangeWeddingInfoBtn found a couple.
            m_bNeedRefreshUI = true;

            m_PersonInfo.ClearPersonInfo();
            m_PersonInfo.gameObject.SetActive(false);

            m_DanceGroupInfo.ClearDanceGroupInfo();
            m_DanceGroupInfo.gameObject.SetActive(false);

            m_WeddingInfo.gameObject.SetActive(true);
            m_WeddingInfo.InitWeddingInfo();

            // Face only, unlike the full body used on the other two pages.
            m_ShowControl.ShowFaceOnly();
        }
    }
    #endregion

    // 没有加入舞团时要提示跳转舞团广场
    private void OnClickDanceGroupBlock()
    {
        // A yes/no box; yes calls GoToDanceGroupHall and no has no handler.
        string tipDesc = SystemTips.GetTipsContent("PersonalBoard_DanceGroupTips");
        TipsBoxMgr.ShowYesNoTipsBox(tipDesc,
            SystemTips.GetTipsContent("PersonalBoard_GoTo"), GoToDanceGroupHall, null);
    }

    // 跳转舞团广场
    private void GoToDanceGroupHall()
    {
        // The board is closed through the back path first, then the dance group hall is opened
        // synchronously.
        this.OnClickBackBtn();

        UIMgr.ShowUISync(UIFlag.ui_dancegrouphall, null);
    }

    // 没有婚期请柬时跳转购物车
    private void OnClickWeddingInfoBlock()
    {
        string tipDesc = SystemTips.GetTipsContent("PersonalBoard_WeddingTips");
        TipsBoxMgr.ShowYesNoTipsBox(tipDesc, 
            SystemTips.GetTipsContent("PersonalBoard_Okay"), GoToBuyLoveLetter, null);
    }

    // 跳转"婚期请柬"
    private void GoToBuyLoveLetter()
    {
        // Opens the mall cart in card mode with this single item id.
        CartControl.CallMallCart(CartControl.CartType.CARD, new List<uint>() { 31017 });
    }

    #region 私有操作响应
    private void OnClickBackBtn()
    {
        // The order is: swap the buttons, clear every panel, hide the big board in the main
        // control, then tell the FSM.
        m_BtnHideBoard.isEnabled = false;
        m_BtnShowBoard.isEnabled = true;

        ClearBoard();

        m_MainControl.HideBigBoard();
        m_FsmBoard.SendEvent("OnHideBoard");        
    }

    /// <summary>
    /// Enables the buttons and notifies the main control and the FSM; no page is initialised here.
    /// </summary>
    private void OnClickShowBtn()
    {
        m_BtnShowBoard.isEnabled = false;
        m_BtnHideBoard.isEnabled = true;

        m_MainControl.ShowBigBoard();
        m_FsmBoard.SendEvent("OnShowBoard");
    }

    private void OnClickBagBtn()
    {
        if (m_MainControl != null)
        {
            // The item bag flag is passed when hiding the big board, then the main control opens
            // the bag.
            m_MainControl.HideBigBoard(UIFlag.ui_itembag);
			m_MainControl.OnShowItemBag();
        }
    }

    private void OnClickQuestBtn()
    {
		// Quest, mail and activity clear their tips and hide the big board with their UI flag,
		// without the back path. Social, VIP and library run OnClickBackBtn first.
		m_MainControl.HideQuestTips();
        m_MainControl.HideBigBoard(UIFlag.ui_quest);
    }

    private void OnClickMailBtn()
    {
		m_MainControl.HideMailTips();
        m_MainControl.HideBigBoard(UIFlag.ui_mail);
    }

    private void OnClickSocialBtn()
    {
        OnClickBackBtn();
        m_MainControl.HideBigBoard(UIFlag.ui_friend);
    }

    private void OnClickActivity()
    {
		m_MainControl.HideActivityTips();
        m_MainControl.HideBigBoard(UIFlag.ui_activity);
    }

    private void OnClickVIPBtn()
    {
        OnClickBackBtn();
        m_MainControl.HideBigBoard(UIFlag.ui_vip);
    }

    private void OnClickLibrary()
    {
        // The library button also reports the event name before closing.
        GlobalFunc.SendUmengEventName("tujian_info");
        OnClickBackBtn();
        m_MainControl.HideBigBoard(UIFlag.ui_handbook);
    }

    private void OnClickTransform()
    {
        // Opens the title UI through the main control without hiding the board.
        m_MainControl.OpenOtherUI(UIFlag.ui_title);
    }

    #endregion
}
