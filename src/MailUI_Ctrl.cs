/*
 * Runs the mailbox window. Each time it is shown or refreshed it asks the server for the mailbox.
 * The reply handlers registered in Start then fill the mail list, show one mail's detail, or clear
 * attachments that were claimed. m_CurrentMail is shared state: opening a mail sets it, and the
 * reply, attachment-claim and attachment-cleared paths read it. ShowMailItem builds the detail
 * pane; for system mails it first strips tag blocks out of the body and turns them into content
 * buttons, and SetOrgPosition estimates where the text ends so ShowContentBtn can stack those
 * buttons below it.
 */
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Chat;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Mail;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Mail;
using UnityEngine;

/// <summary>
/// 类别: 界面类
/// 名称: MailUI_Ctrl
/// 描述: 邮件系统界面管理器
/// </summary>
public class MailUI_Ctrl : UIMenuWnd
{
    [SerializeField]
    private UILabel m_MailNumLabel;
    [SerializeField]
    private UILabel m_NoMailLabel;
    [SerializeField]
    private UILabel m_TitleText;
    [SerializeField]
    private Transform m_TitleStatic;
    [SerializeField]
    private UILabel m_ContentText;
    [SerializeField]
    private Transform m_Additional;
    [SerializeField]
    private GlobUI_GoodsItemInMail m_AdditionalItem0;
    [SerializeField]
    private GlobUI_GoodsItemInMail m_AdditionalItem1;
    [SerializeField]
    private GlobUI_GoodsItemInMail m_AdditionalItem2;
    [SerializeField]
    private UIImageButton m_ReplyBtn;
    [SerializeField]
    private UIImageButton m_GetAdditionalBtn;

    [SerializeField]
    private UICheckboxExtern m_TickAllMailBtn;
    [SerializeField]
    private MailUI_ItemList m_MailItemList;

    [SerializeField]
    private UIDraggablePanel m_ContentPanel;
    [SerializeField]
    private GameObject m_PrefabMailContentBtn;

    [SerializeField]
    private UIGrid m_MailAnnexGrid;

    /// <summary>
    /// The mail whose detail is shown. It is null until RequestGetMailInfo finds the mail in
    /// MailData or an info reply resolves it, and it stays null when MailData has no such mail.
    /// </summary>
    private MailInfo m_CurrentMail;
    /// <summary>
    /// Pool of content-button instances, created on the first ShowContentBtn call under the content
    /// panel and reset for every mail shown.
    /// </summary>
    private ItemCache<MailContentBtnMono> m_MailContentItemCache;
    /// <summary>
    /// Local position of the first content button. SetOrgPosition writes it and ShowContentBtn
    /// reads it, so SetOrgPosition must run first, as it does in ShowMailItem.
    /// </summary>
    private Vector3 hyperlinkPos = Vector3.zero;
    public override UIFlag UIID
    {
        get
        {
            return UIFlag.ui_mail;
        }
    }

    /// <summary>
    /// 显示邮件系统界面
    /// </summary>
    /// <param name="wndData"></param>
    public override void OnShowWnd(WndData wndData)
    {
        // The mailbox request goes out before the base window logic runs.
        InitWnd();
        base.OnShowWnd(wndData);
    }

    /// <summary>
    /// 刷新界面-其实是重新初始化界面
    /// </summary>
    public override void OnRefreshWnd()
    {
        InitWnd();
        base.OnRefreshWnd();
    }

    /// <summary>
    /// 初始化邮件系统界面 
    /// </summary>
    private void InitWnd()
    {
        //请求邮件列表
        GameMsg_C2S_GetMailBox msg = new GameMsg_C2S_GetMailBox();
        NetworkMgr.SendMsg(msg);
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GETMAILBOX);
        // The new-mail count is zeroed as soon as the mailbox is requested, before any reply
        // arrives.
        MailData.UpdateNewMailCount(0);
    }

    /// <summary>
    /// 根据邮件ID获取邮件
    /// </summary>
    /// <param name="mailId"></param>
    public void RequestGetMailInfo(long mailId)
    {
        // The local MailData cache is checked first. Only a miss sends a request, and in that case
        // the detail is shown later by OnGetMailInfo rather than here.
        m_CurrentMail = MailData.GetMail(mailId);
        if (m_CurrentMail == null)
        {
            //请求邮件详细
            GameMsg_C2S_GetMailInfo msg = new GameMsg_C2S_GetMailInfo();
            msg.nMailID = mailId;
            NetworkMgr.SendMsg(msg);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GETMAILINFO);
        }
        else
        {
            ShowMailItem(m_CurrentMail);
        }
    }

    /// <summary>
    /// Unchecks the tick-all box without reporting the change. functionName is blanked while
    /// CheckedInstantly is set to false, so OnTickAllMail(false) is not called and the other rows
    /// keep their ticks; the handler name is then restored.
    /// </summary>
    public void CancleTickAll()
    {
        m_TickAllMailBtn.functionName = string.Empty;
        m_TickAllMailBtn.CheckedInstantly = false;
        m_TickAllMailBtn.functionName = "OnTickAllMail";
    }

    void Start()
    {
        // These are the only three replies this window handles, and each pairs with a StartWaiting
        // call elsewhere in the class.
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GETMAILBOX, new NetMsgProcessor(OnGetMailListResult));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GETMAILINFO, new NetMsgProcessor(OnGetMailInfo));
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_GETMAILITEM, new NetMsgProcessor(OnGetMailItem));
    }

    /// <summary>
    /// Hides and empties every part of the detail pane, including the no-mail label, so fields from
    /// a previous mail never remain on one that lacks them.
    /// </summary>
    void ClearCurMailDetail ()
    {
        m_NoMailLabel.gameObject.SetActive(false);
        m_TitleText.text = string.Empty;
        m_TitleText.gameObject.SetActive(false);
        m_TitleStatic.gameObject.SetActive(false);
        m_ContentText.text = string.Empty;
        m_Additional.gameObject.SetActive(false);
        m_AdditionalItem0.gameObject.SetActive(false);
        m_AdditionalItem1.gameObject.SetActive(false);
        m_AdditionalItem2.gameObject.SetActive(false);
        m_ReplyBtn.gameObject.SetActive(false);
        m_GetAdditionalBtn.gameObject.SetActive(false);
    }

    /// <summary>
    /// Shows one mail in this order: reset scroll, clear the pane, title, body, content buttons,
    /// attachments. Slot 0 holds an item, slot 1 holds bound currency and slot 2 holds money.
    /// </summary>
    void ShowMailItem(MailInfo mail)
    {
        //定位到顶部
        m_ContentPanel.ResetPosition();

        ClearCurMailDetail();
        m_TitleStatic.gameObject.SetActive(true);
        m_TitleText.gameObject.SetActive(true);
        m_TitleText.text = mail.m_strTitle;
        List<IMailContentBtn> btnList = new List<IMailContentBtn>();
        string content = mail.m_strContent;
        // A positive sender id is a player mail and gets a reply button. Any other id is handled
        // as a system mail whose body may hold tags that become buttons.
        if (mail.m_nSenderID>0)
        {
            m_ReplyBtn.gameObject.SetActive(true);
        }
        else
        {
            //系统邮件，需要复杂化处理
            content = ParseAttachText(content, btnList);
        }
        // The filter runs on the text left after tags are removed, so tag text that became buttons
        // does not pass through it.
        content = CChatDenyMgr.FilterChatDeny(content);
        m_ContentText.text = content;

        // The position is measured on the final displayed text, after stripping and filtering, and
        // before ShowContentBtn reads hyperlinkPos.
        SetOrgPosition(content);//计算超链接的起始位置
        ShowContentBtn(btnList);
        // The area opens if any of the three amounts is positive. For example, a mail with only
        // money 500 shows slot 2 and the claim button, while slots 0 and 1 stay hidden from
        // ClearCurMailDetail.
        if (mail.m_nHasItem > 0 || mail.m_nMoney>0 || mail.m_BindingMB>0)//增加绑定GM货币判断
        {
            m_Additional.gameObject.SetActive(true);
            m_GetAdditionalBtn.gameObject.SetActive(true);

            if (mail.m_BindingMB>0)
            {
                m_AdditionalItem1.InitMbindcoin(mail.m_BindingMB);
                m_AdditionalItem1.gameObject.SetActive(true);
            }

            if (mail.m_nMoney>0)
            {
                m_AdditionalItem2.InitMoney(mail.m_nMoney);
                m_AdditionalItem2.gameObject.SetActive(true);
            }

            int index = 0;
            // m_nHasItem decides whether the area opens, but slot 0 is filled from m_mapItems, so
            // an empty map leaves slot 0 hidden.
            foreach (MailItem item in mail.m_mapItems.Values)
            {
                GlobUI_GoodsItemInMail itemUI = null;
                // Only the first item gets a slot; later items are not shown.
                if (index == 0)
                {
                    itemUI = m_AdditionalItem0;
                }
                if (itemUI == null)
                {
                    break;
                }
                itemUI.InitData(item.m_nType, item.m_nCount, item.m_nValiodTime);
                itemUI.gameObject.SetActive(true);
                index++;
            }
            // The grid is re-laid out because the set of active slots has just changed.
            m_MailAnnexGrid.repositionNow = true;
        }
    }

    /// <summary>
    /// Reads the sorted list from MailData, not from pMsg. With mails, it builds the rows and
    /// enables tick-all. With none, it clears the detail, hides the rows, shows the no-mail label
    /// and disables the tick-all collider.
    /// </summary>
    private void OnGetMailListResult(GameMsgBase pMsg)
    {
        List<MailBaseInfo> mailList = MailData.GetBaseMailsSorted();
        if (mailList!=null&&mailList.Count>0)
        {
            m_MailItemList.InitMailItemList(mailList);
            m_TickAllMailBtn.collider.enabled = true;
        }
        else
        {
            ClearCurMailDetail();
            m_MailItemList.HideAllMailItem();
            m_NoMailLabel.gameObject.SetActive(true);
            m_TickAllMailBtn.collider.enabled = false;
        }
        // After every reload the tick-all box is set directly and every row is unticked by an
        // explicit call.
        m_TickAllMailBtn.CheckedInstantly = false;
        OnTickAllMail(false);
        int mailCount = mailList != null ? mailList.Count : 0;
        // Count against a fixed capacity of 50; for example, 12 mails shows "12/50", and a null
        // list counts as 0.
        m_MailNumLabel.text = mailCount.ToString() + "/" + 50.ToString();
    }

    private void OnGetMailInfo (GameMsgBase msg)
    {
        GameMsg_S2C_GetMailInfo response = msg as GameMsg_S2C_GetMailInfo;
        if (response != null)
        {
            // The mail is looked up by the id in the reply. If MailData has none, a tip is shown
            // and confirming it requests the mailbox again through OnRefreshMailBox.
            m_CurrentMail = MailData.GetMail(response.aMailInfo.m_nMailID);
            if (m_CurrentMail != null)
            {
                ShowMailItem(m_CurrentMail);
            }
            else
            {
                //刷新邮件列表
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Mail_NotExist"), OnRefreshMailBox);
            }
        }
    }

    void OnRefreshMailBox()
    {
        GameMsg_C2S_GetMailBox msg = new GameMsg_C2S_GetMailBox();
        NetworkMgr.SendMsg(msg);
        MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GETMAILBOX);
    }

    private void OnGetMailItem(GameMsgBase msg)
    {
        GameMsg_S2C_GetMailItem response = msg as GameMsg_S2C_GetMailItem;
        // A result of 0 means the attachments were claimed. The cached mail's item, money and
        // bound-currency fields are zeroed so that reopening it from MailData shows no
        // attachments. Any other result shows the tip keyed by strErr.
        if (response != null && response.nResult == 0)
        {
            if (m_CurrentMail!=null)
            {
                m_CurrentMail.m_nHasItem = 0;
                m_CurrentMail.m_nMoney = 0;
                m_CurrentMail.m_BindingMB = 0;
            }
            m_Additional.gameObject.SetActive(false);
            m_AdditionalItem0.gameObject.SetActive(false);
            m_AdditionalItem1.gameObject.SetActive(false);
            m_AdditionalItem2.gameObject.SetActive(false);
            m_GetAdditionalBtn.gameObject.SetActive(false);
        }
        else
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent(response.strErr),null);
        }
    }

    private void OnTickAllMail(bool bCheck)
    {
        // The checkbox calls this through functionName "OnTickAllMail" and it ticks or unticks
        // every visible row.
        m_MailItemList.TickAllMail(bCheck);
    }

    //删除邮件
    private void OnClickDeleteBtn()
    {
        // With nothing ticked, a tip is shown. Otherwise a yes/no box appears, using the stronger
        // warning when a ticked mail carries items or money, and the id list goes to DoDeleteMails
        // as the box's argument.
        List<long> tickMailIdList = GetTickMailId();
        if (tickMailIdList == null || tickMailIdList.Count <= 0)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Mail_NothingChosen"),null);
        }
        else
        {
            if (HasItemsOrMoney())
            {
                TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Mail_ConfirmDeleteAgain"), DoDeleteMails, tickMailIdList,null,null);
            }
            else
            {
                TipsBoxMgr.ShowYesNoTipsBox(SystemTips.GetTipsContent("Mail_ConfirmDelete"), DoDeleteMails, tickMailIdList,null,null);
            }
        }
    }

    //写邮件
    void OnClickWriteBtn()
    {
        // Passing null data makes WriteMail open a blank mail with the friend chooser shown.
        UIMgr.ShowUISync(UIFlag.ui_mailwriter, null);
    }
    //回复邮件
    void OnClickReplyBtn()
    {
        if (m_CurrentMail != null)
        {
            // A non-null parameter makes WriteMail prefill the receiver and hide the chooser. The
            // title is the reply prefix tip followed by the original title.
            MailWriterParam mailParm = new MailWriterParam();
            mailParm.m_RoleId = m_CurrentMail.m_nSenderID;
            mailParm.m_RoleName = m_CurrentMail.m_strSenderName;
            mailParm.m_DefaultTitle = SystemTips.GetTipsContent("Mail_ReplyTitle") + m_CurrentMail.m_strTitle;
            UIMgr.ShowUISync(UIFlag.ui_mailwriter, mailParm);
        }
    }

    //收取附件
    void OnClickGetItemBtn()
    {
        if (m_CurrentMail != null)
        {
            // Only sends the request; the attachment UI changes when OnGetMailItem receives
            // success.
            GameMsg_C2S_GetMailItem getItemMsg = new GameMsg_C2S_GetMailItem();
            getItemMsg.nMailID = m_CurrentMail.m_nMailID;
            NetworkMgr.SendMsg(getItemMsg);
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GETMAILITEM);
        }
    }
    //关闭
    void OnClickCloseBtn()
    {
        UIMgr.CloseUI(this);
    }

    /// <summary>
    /// Collects ids of rows that are both active and ticked, so inactive rows in the cache list are
    /// skipped even if still ticked. Null rows are logged. The result is never null, and it is
    /// empty when nothing qualifies.
    /// </summary>
    private List<long> GetTickMailId()
    {
        List<long> mailIdList = new List<long>();
        List<MailUI_Item> mailItemList = m_MailItemList.MailList;
        int countNum = mailItemList.Count;
        for (int i = 0; i < countNum; i++)
        {
            MailUI_Item mailitem = mailItemList[i];
            if (mailitem != null)
            {
                if (mailitem.gameObject.activeSelf && mailitem.IsTickMail)
                {
                    mailIdList.Add(mailitem.MailID);
                }
            }
            else
            {
                Debug.LogError("MailUI_Ctrl GetTickMailId failed.MailUI_Item can not be null.");
            }
        }

        return mailIdList;
    }

    /// <summary>
    /// Returns true at the first row in the cache list whose base info has items or money and whose
    /// tick box is checked.
    /// </summary>
    private bool HasItemsOrMoney()
    {
        List<MailUI_Item> mailItemList = m_MailItemList.MailList;
        int countNum = mailItemList.Count;
        for (int i = 0; i < countNum; i++)
        {
            MailUI_Item mailitem = mailItemList[i];
            if (mailitem != null)
            {
                MailBaseInfo mbinfo = mailitem.m_MailInfo;
                if (mbinfo.m_nHasItem>0 || mbinfo.m_nMoney>0)
                {
                    if (mailitem.IsTickMail)
                    {
                        return true;
                    }
                }
            }
            else
            {
                Debug.LogError("MailUI_Ctrl HasItemsOrMoney failed.MailUI_Item can not be null.");
            }
        }
        return false;
    }

    private void DoDeleteMails(object mailIdList)
    {
        // The argument is the List<long> handed through the yes/no box. An empty list sends
        // nothing, and the list view is left to the server's reply to update.
        List<long> deleteMailIdList = (List<long>)mailIdList;
        GameMsg_C2S_DeleteMail deleteMailMsg = new GameMsg_C2S_DeleteMail();
        if (deleteMailIdList.Count > 0)
        {
            deleteMailMsg.aListMailID = deleteMailIdList;
            NetworkMgr.SendMsg(deleteMailMsg);
        }
    }

    /// <summary>
    /// Strips tag blocks from a system mail body. Each block is matched in order, turned into a
    /// button by the factory when possible, and removed from the text; afterwards trailing
    /// whitespace is trimmed. Empty content is logged and returned as is, and on an exception the
    /// text stripped so far is returned.
    /// </summary>
    string ParseAttachText(string content, List<IMailContentBtn> list)
    {
        if (string.IsNullOrEmpty(content))
        {
            Debug.LogWarning("MailUI_Ctrl ParseAttachText failed. content is null.");
        }
        else
        {
            try
            {
                // Matches either a paired element whose closing name repeats the opening one, or a
                // self-closing element. Without Singleline, "." does not cross a newline, so a
                // pair spanning lines is not matched. For example, "Reward<a>x</a>\n" yields the
                // match "<a>x</a>" and the text "Reward".
                System.Text.RegularExpressions.Regex regex = new System.Text.RegularExpressions.Regex(@"<(\S*?)[^>]*>.*?</\1>|<.*?/>", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
                System.Text.RegularExpressions.MatchCollection mc = regex.Matches(content);
                MailContentBtnFactory factory = new MailContentBtnFactory();
                foreach (System.Text.RegularExpressions.Match m in mc)
                {
                    IMailContentBtn btn = factory.CreateMailContentBtn(m.Value);
                    if (btn!=null)
                    {
                        list.Add(btn);
                    }
                    // Replace removes every copy of the match at once. A later identical match
                    // still yields a button but finds nothing left to remove.
                    content = content.Replace(m.Value, string.Empty);
                }
                char[] charTrim = {' ','\r','\n','\t'};
                content = content.TrimEnd(charTrim);
            }
            catch (System.Exception error)
            {
                Debug.LogError("MailUI_Ctrl ParseAttachText failed." + error);
            }
        }

        return content;
    }

    void ShowContentBtn(List<IMailContentBtn> list)
    {
        if (m_MailContentItemCache == null)
        {
            m_MailContentItemCache = new ItemCache<MailContentBtnMono>(m_PrefabMailContentBtn, m_ContentPanel.transform);
        }
        // Resetting first frees every button from the previous mail before this mail's buttons are
        // placed.
        m_MailContentItemCache.ResetCache();
        //计算超链接的初始位置
        Vector3 pos = hyperlinkPos;
        for (int i = 0; i < list.Count; i++)
        {
            MailContentBtnMono btn = m_MailContentItemCache.OccupyItem();
            if (btn!=null)
            {
                btn.InitItem(list[i]);
                btn.transform.localPosition = pos;
                // Buttons step 45 units down from hyperlinkPos; for example, y -300 gives -300,
                // -345, -390. A null from OccupyItem skips that button without advancing the
                // position.
                pos.y -= 45f;
            }
        }
    }
    /// <summary>
    /// Estimates how many rows the body wraps to and places the first button below them. Each
    /// line's printed width times the label's x scale is divided by lineWidth, truncated, plus one;
    /// an empty line counts one row. For example, width 30, scale 20 and lineWidth 400 give 1 + 1 =
    /// 2 rows.
    /// </summary>
    void SetOrgPosition(string str)
    {
        //计算行数
        int row = 0;
        string[] strs = str.Split('\n');
        foreach(string val in strs)
        {
            Vector2 size = Vector2.zero;
            if (!string.IsNullOrEmpty(val))
            {
                size = m_ContentText.font.CalculatePrintedSize(val, m_ContentText.supportEncoding, m_ContentText.symbolStyle);
            }
            else
            {
                size = Vector2.one;
            }
            int currRow = (int)(size.x * m_ContentText.cachedTransform.localScale.x / m_ContentText.lineWidth)+1;
            row += currRow;
        }
        // Each row is taken to be one y-scale unit high. For example, label y 200, 5 rows and y
        // scale 20 give 100, so the first button sits at y 50.
        float y = m_ContentText.cachedTransform.localPosition.y- row * m_ContentText.cachedTransform.localScale.y;
        hyperlinkPos = new Vector3(100, y - 50, -5);//计算第一个超链接按钮的起始位置
    }
}
