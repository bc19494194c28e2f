/*
 * Composes a mail. OnShowWnd reads an optional MailWriterParam: with one, the receiver and title
 * are prefilled as a reply; without one, the form is cleared. The receiver id comes from that
 * parameter or from SetFriendSimpleItem after the friend picker is used. OnClickSend checks the
 * three fields and sends, and OnSendMail shows the outcome, closing the window on success or when
 * the receiver cannot get mail. Update refreshes the word counter every frame.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Logic.Mail;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Friend;
using PrideLor.Client.Network.Mail;
using UnityEngine;

/// <summary>
/// 类别: 界面脚本
/// 名称: WriteMail
/// 描述: 写邮件
/// </summary>
public class WriteMail : UIWnd
{
    [SerializeField]
    private UIInput m_ReceiverName;
    [SerializeField]
    private UIInput m_MailTitle;
    [SerializeField]
    private UIInput m_MailContent;
    [SerializeField]
    private UILabel m_WordCount;

    [SerializeField]
    private UIImageButton m_ChooseButton;
    [SerializeField]
    private GameObject prefabFriend;

    /// <summary>
    /// Non-null means the window was opened as a reply.
    /// </summary>
    private MailWriterParam m_Param =null;
    //gui the data about the friend.
    private FriendUI_SimpleCtrl m_SimpleCtl;
    /// <summary>
    /// The last friend picked, used to preselect that friend when the picker opens again; showing
    /// the window does not clear it.
    /// </summary>
    private FriendInfo m_FriendInfo;
    /// <summary>
    /// Zero for a new mail until a friend is picked. A typed name leaves it zero, and the name is
    /// sent alongside it.
    /// </summary>
    private uint m_ReceiverId;

    public override UIFlag UIID
    {
        get
        {
            return UIFlag.ui_mailwriter;
        }
    }

    public override void OnShowWnd(WndData wndData)
    {
        // ExData must be a MailWriterParam or null for this cast.
        m_Param = (MailWriterParam)wndData.ExData;
        if (m_Param == null)
        {
            PerpareWriteNewMail(false);
        }
        else
        {
            PerpareWriteNewMail(true);
        }
        base.OnShowWnd(wndData);
    }

    void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_SENDMAIL, new NetMsgProcessor(OnSendMail));
    }

    void Update()
    {
        if (m_MailContent.text!=null)
        {
            // Half of curCharCount is shown against 100 using integer division; for example, 37
            // shows "18/100". No limit is enforced here.
            m_WordCount.text = (m_MailContent.curCharCount/2).ToString() + "/" + 100.ToString();
        }
    }

    /// <summary>
    /// 准备写邮件
    /// </summary>
    private void PerpareWriteNewMail(bool defReceiver)
    {
        if (defReceiver)
        {
            m_ReceiverId = m_Param.m_RoleId;
            m_ReceiverName.text = m_Param.m_RoleName;
            m_MailTitle.text = m_Param.m_DefaultTitle;
            // A reply hides the chooser, so the receiver stays the one from the parameter.
            m_ChooseButton.gameObject.SetActive(false);
        }
        else
        {
            m_ReceiverId = 0;
            m_ReceiverName.text = string.Empty;
            m_MailTitle.text = string.Empty;
            m_ChooseButton.gameObject.SetActive(true);
        }
        m_MailContent.text = string.Empty;
        m_WordCount.text = (m_MailContent.curCharCount/2).ToString() + "/" + 100.ToString();
    }

    /// <summary>
    /// add clold ctrl.gui the data of the friend.
    /// </summary>
    void OnClickChooseFriend()
    {
        //先初始化一个控制器...

        if (m_SimpleCtl == null)
        {
            // The picker is created on the first click and reused afterwards.
            m_SimpleCtl = FriendUI_SimpleCtrl.Instatiate(new Vector3(transform.localPosition.x, 10000, -10), 40, this.gameObject, prefabFriend); 
        }
        m_SimpleCtl.Show(this.gameObject);
        if (m_FriendInfo != null)
        {
            // Preselects the friend chosen last time.
            m_SimpleCtl.SelectedItem(m_FriendInfo.m_nRoleID);
        }
    }

    void SetFriendSimpleItem(FriendUI_SimpleItem simpleItem)
    {
        //1,gui the friendinfo.
        //2,change the id and name.
        m_FriendInfo = simpleItem.m_FriendInfo;
        // Name and id are set together from the chosen friend, replacing anything typed.
        m_ReceiverName.text = m_FriendInfo.m_strRoleName;
        m_ReceiverId = m_FriendInfo.m_nRoleID;

    }
    /// <summary>
    /// 接受服务器返回
    /// </summary>
    /// <param name="msg"></param>
    private void OnSendMail(GameMsgBase msg)
    {
        GameMsg_S2C_SendMail response = msg as GameMsg_S2C_SendMail;
        if (response!=null)
        {
            // Success and CannotSend both close the window once the tip is confirmed. Any other
            // result, or an unexpected message type, keeps the draft open.
            if (response.nResult == (byte)SendMailResult.SendMailSuc)
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Mail_SendSuc"), OnClickClose);
            }
            else if(response.nResult == (byte)SendMailResult.CannotSend)
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("StrangersMail_RejectTips"), OnClickClose);
            }
            else
            {
                TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Mail_SendFai"), null);
            }
        }
        else
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Mail_SendFai"), null);
        }
    }

    //发送
    private void OnClickSend()
    {
        // Only empty fields are rejected; a receiver id of 0 still passes with the typed name.
        if (m_ReceiverName.text.Length <= 0)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Mail_ReceiverNotEmpty"),null);
        }
        else if (m_MailTitle.text.Length <= 0)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Mail_TitleNotEmpty"), null);
        }
        else if (m_MailContent.text.Length <= 0)
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("Mail_ContentNotEmpty"), null);
        }
        else
        {
            GameMsg_C2S_SendMail sendMailMsg = new GameMsg_C2S_SendMail();
            sendMailMsg.nReceiverID = m_ReceiverId;
            sendMailMsg.strReceiverName = m_ReceiverName.text;
            sendMailMsg.strTitle = m_MailTitle.text;
            sendMailMsg.strContent = m_MailContent.text;
            NetworkMgr.SendMsg(sendMailMsg);

            // Waits for the reply that OnSendMail handles.
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_SENDMAIL);
        }
    }

    private void OnClickClose()
    {
        UIMgr.CloseUI(this);
    }
}
