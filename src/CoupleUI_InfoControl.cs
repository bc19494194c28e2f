/*
 * Drives the couple information window, filling its labels from the stored couple record and
 * keeping them current through server notifications. Showing the window copies the player name,
 * couple name, dates, token text, declaration and intimacy into labels. Handlers registered in
 * Start hide the window on separation or divorce and refresh the intimacy or name on updates.
 * While the declaration field is being edited, Update keeps a character counter current, and
 * finishing the edit passes changed text on to RequestChangeLoveDeclaration.
 */
using UnityEngine;
using System;
using PrideLor.Client.Network;
using PrideLor.Client.Logic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network.Couple;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Data.Couple;
using PrideLor.Client.Logic.Couple;
using PrideLor.Client.Data;

public class CoupleUI_InfoControl : UIWnd
{
    [SerializeField]
    private UILabel m_RoleName;//本人账号

    [SerializeField]
    private UILabel m_CoupleName;//情侣昵称

    [SerializeField]
    private UILabel m_CoupleDate;//情侣开始日期

    [SerializeField]
    private UILabel m_WeddingDate;//婚期

    [SerializeField]
    private UIInput m_LoveDeclaration;//情侣宣言输入框

    [SerializeField]
    private UILabel m_WordCount;//情侣宣言字数统计

    [SerializeField]
    private UILabel m_CoupleIntimacy;//情侣亲密度

    [SerializeField]
    private UISprite m_IntimacyExp;//情侣亲密度进度条

    [SerializeField]
    private UILabel m_CoupleWord;//情侣信物
    /// <summary>
    /// True between OnStartInput and OnFinishInput; it gates both the live counter and the change
    /// check.
    /// </summary>
    bool m_IsInput = false;

    public override void OnShowWnd(WndData wndData)
    {
        SetCoupleShowInfo();
        base.OnShowWnd(wndData);
    }

    private void RequestChangeLoveDeclaration(string newDeclaration)
    {
    }

    void Start()
    {
        // Separation and divorce share one handler that closes the window. Title updates reuse the
        // intimacy refresh because the total comes from the couple title.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotifyBeSeparated, NotifyBeSeparated);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_NotifyDivorced, NotifyBeSeparated);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateCoupleIntimacy, RefreshCoupleIntimacy);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateCoupleTitle, RefreshCoupleIntimacy);
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_UpdateCoupleName, RefreshCoupleName);
    }

    void Update()
    {
        if (m_IsInput && m_LoveDeclaration.text != null)
        {
            // The counter shows half the character count using integer division, against a fixed
            // 50, so 7 characters display as 3/50.
            m_WordCount.text = m_LoveDeclaration.curCharCount / 2 + "/" + 50.ToString();
        }
    }

    void SetCoupleShowInfo()
    {
        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        if (mainPlayer != null)
        {
            m_RoleName.text = mainPlayer.RoleAttr.RoleName;
        }
        else
        {
            Debug.LogError("CoupleUI_InfoControl SetCoupleShowInfo, PlayerBase can not be null.");
            m_RoleName.text = string.Empty;
        }

        if (CoupleData.m_MyCoupleInfo != null)
        {
            m_CoupleName.text = CoupleData.m_MyCoupleInfo.m_CoupleName;
            // Stored dates are converted through CommonFunc from an integer counted from 1970 and
            // then formatted as year-month-day.
            m_CoupleDate.text = CommonFunc.GetDateTimeByInt32From1970((int)CoupleData.m_MyCoupleInfo.m_CoupleDate).ToString("yyyy-MM-dd");
            if (CoupleData.m_MyCoupleInfo.m_HasMarried)
            {
                //信物显示
                m_CoupleWord.text = SystemTips.GetTipsContent("Couple_WordHasMarried");
                //婚期显示
                m_WeddingDate.text = CommonFunc.GetDateTimeByInt32From1970((int)CoupleData.m_MyCoupleInfo.m_WeddingDate).ToString("yyyy-MM-dd");
            }
            else
            {
                //信物显示
                m_CoupleWord.text = SystemTips.GetTipsContent("Couple_WordNotMarry");
                //没有结婚，婚期显示
                m_WeddingDate.text = "-----";
            }

            m_LoveDeclaration.text = CoupleData.m_MyCoupleInfo.m_LoveDeclaration;
            m_WordCount.text = m_LoveDeclaration.curCharCount / 2 + "/" + 50.ToString();
            // Here the label gets the bare intimacy value; RefreshCoupleIntimacy later writes it
            // as value/total and sets the bar, which this method leaves untouched.
            m_CoupleIntimacy.text = CoupleData.m_MyCoupleInfo.m_Intimacy.ToString();
        }
        else
        {
            Debug.Log("Set Couple Show Info Error: Couple Info is null.");
        }
    }

    void SetIntimacyBarLength(uint intimacy, uint totalInti)
    {
        float barLen = 0.0f;
        // At zero the bar is hidden and given a tiny nonzero width rather than 0.
        if (intimacy == 0)
        {
            barLen = 0.01f;
            m_IntimacyExp.gameObject.SetActive(false);
        }
        else
        {
            // Width is the filled fraction of 136 units, so 34 of 100 gives 46.24; the y scale
            // stays fixed at 4.
            barLen = (float)intimacy / totalInti * 136.0f;
            m_IntimacyExp.gameObject.SetActive(true);
        }

        // The bar is shown again here once intimacy rises above zero.
        m_IntimacyExp.transform.localScale = new Vector3((barLen), 4, 1);
    }

    void OnStartInput()
    {
        m_IsInput = true;
    }

    void OnFinishInput()
    {
        // Acts only if an edit was started, and passes nothing on when the text equals the stored
        // declaration.
        if (m_IsInput)
        {
            m_IsInput = false;
            if (CoupleData.m_MyCoupleInfo != null)
            {
                if (!m_LoveDeclaration.text.Equals(CoupleData.m_MyCoupleInfo.m_LoveDeclaration))
                {
                    RequestChangeLoveDeclaration(m_LoveDeclaration.text);
                }
            }
        }
    }

    void OnClickCloseBtn()
    {
        UIMgr.HideUI(UIID);
    }

    #region NetWorkForChatHorGet
    private void NotifyBeSeparated(GameMsgBase msg)
    {
        UIMgr.HideUI(UIID);
    }

    void RefreshCoupleIntimacy(GameMsgBase msg)
    {
        if (CoupleData.m_MyCoupleInfo != null)
        {
            uint totalInti = 0;
            // With zero intimacy the total is fixed at 100; otherwise it comes from the intimacy
            // table for the current couple title level.
            if (CoupleData.m_MyCoupleInfo.m_Intimacy == 0)
            {
                totalInti = 100;
            }
            else
            {
                totalInti = StaticData.CoupleIntiMgr.GetTotleIntimacyByLev(CoupleData.m_MyCoupleInfo.m_CoupleTitle);
            }

            m_CoupleIntimacy.text = CoupleData.m_MyCoupleInfo.m_Intimacy.ToString() + "/" + totalInti.ToString();
            SetIntimacyBarLength(CoupleData.m_MyCoupleInfo.m_Intimacy, totalInti);
        }
        else
        {
            Debug.Log("Refresh Couple Intimacy Error: Couple Info is null");
        }
    }

    void RefreshCoupleName(GameMsgBase msg)
    {
        if (CoupleData.m_MyCoupleInfo != null)
        {
            m_CoupleName.text = CoupleData.m_MyCoupleInfo.m_CoupleName;
        }
        else
        {
            Debug.Log("Refresh Couple Name Error: Couple Info is null");
        }
    }

    void ChangeDeclarationSuc(GameMsgBase msg)
    {
        string contentString = SystemTips.GetTipsContent("Couple_ChangeDeclarationSuc");
        TipsBoxMgr.ShowOKTipsBox(contentString, null);
    }

    void ChangeDeclarationFail(GameMsgBase msg)
    {
        GameMsg_S2C_ChangeLoveDeclarationFail failMsg = (GameMsg_S2C_ChangeLoveDeclarationFail)msg;
        // The failure message carries a tips key, which is turned into display text before it is
        // shown.
        string contentString = SystemTips.GetTipsContent(failMsg.m_Error);
        TipsBoxMgr.ShowOKTipsBox(contentString, null);
    }
    #endregion
}
