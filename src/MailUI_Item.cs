/*
 * One row in the mail list. SetMailItemInfo fills the labels from a MailBaseInfo. m_CheckBox is
 * the radio-style selection, and checking it opens the mail through m_EventReciv. m_TickBox marks
 * the row for bulk delete, and unticking it clears the window's tick-all box. m_EventReciv must be
 * set before any click, which MailUI_ItemList does when it fills rows.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.Mail;
using UnityEngine;

/// <summary>
/// 类别: 界面脚本
/// 名称: MailUI_Item
/// 描述: 邮件Item
/// </summary>
public class MailUI_Item : DragpanelItem
{
    [SerializeField]
    private UILabel m_SenderName;
    [SerializeField]
    private UILabel m_Title;
    [SerializeField]
    private UILabel m_SendDate;
    [SerializeField]
    private UILabel m_ExpDays;

    [SerializeField]
    private UISprite m_NewIcon;
    [SerializeField]
    private UICheckboxExtern m_CheckBox;
    [SerializeField]
    private UICheckboxExtern m_TickBox;
    [SerializeField]
    private UISprite m_iconSystemFlag;

    /// <summary>
    /// The window controller that clicks report to, set by MailUI_ItemList.
    /// </summary>
    public MailUI_Ctrl m_EventReciv;
    /// <summary>
    /// Copied from m_bRead when the info is set; SetAsReaded and clicks leave it unchanged.
    /// </summary>
    public byte m_HasRead;
    public MailBaseInfo m_MailInfo = null;

    public UICheckboxExtern MailCheckbox
    {
        get { return m_CheckBox; }
    }

    public bool IsTickMail
    {
        get
        {
            return m_TickBox.isChecked;
        }
        set
        {
            // Writes only on a real change.
            if (m_TickBox.isChecked != value)
            {
                m_TickBox.CheckedInstantly = value;
            }
        }
    }

    public long MailID
    {
        // Returns 0 when no info has been set.
        get 
        {
            long id = 0;
            if(m_MailInfo != null )
            {
                id = m_MailInfo.m_nMailID;
            }
            return id;
        }
    }

    /// <summary>
    /// 设定邮件信息
    /// </summary>
    /// <param name="mailInfo"></param>
    public void SetMailItemInfo(MailBaseInfo mailInfo)
    {
        // Passing the same object again changes nothing; a different object rewrites every label.
        if (m_MailInfo!= mailInfo)
        {
            m_HasRead = mailInfo.m_bRead;
            m_MailInfo = mailInfo;
            m_SenderName.text = mailInfo.m_strSenderName;
            m_Title.text = mailInfo.m_strTitle;
            // The send time is seconds since 1970, cast to int and shown as month-day.
            m_SendDate.text = CommonFunc.GetDateTimeByInt32From1970((int)mailInfo.m_nSendTime).ToString("MM-dd");
            //显示时间
            if (mailInfo.m_nExpTime > 0)
            {
                // The unit is days when Day is positive, otherwise hours, otherwise "<1" hour. For
                // example, Day 0 and Hour 5 shows 5 plus the hour text.
                GameTime expTime = new GameTime(mailInfo.m_nExpTime);
                if (expTime.Day > 0)
                {
                    m_ExpDays.text = expTime.Day.ToString() + SystemTips.GetTipsContent("ItemBag_Day");
                }
                else if (expTime.Hour > 0)
                {
                    m_ExpDays.text = expTime.Hour.ToString() + SystemTips.GetTipsContent("ItemBag_Hour");
                }
                else
                {
                    m_ExpDays.text = "<1" + SystemTips.GetTipsContent("ItemBag_Hour");
                }
            }

            if (mailInfo.m_bRead == 0)
            {
                m_NewIcon.gameObject.SetActive(true);
            }
            else
            {
                m_NewIcon.gameObject.SetActive(false);
            }

            bool showSF = false;
            // Only a sender id of exactly zero shows the system flag.
            if (m_MailInfo.m_nSenderID == 0)
            {
                showSF = true;
            }
            m_iconSystemFlag.gameObject.SetActive(showSF);
        }
    }

    /// <summary>
    /// 设置为已读
    /// </summary>
    public void SetAsReaded()
    {
        m_NewIcon.gameObject.SetActive(false);
    }

    /// <summary>
    /// 点击Item改变UI状态
    /// </summary>
    /// <param name="isCheck"></param>
    public void OnClickMailItem(bool isCheck)
    {
        // Only the checking transition opens the mail; a row being unchecked because another row
        // was chosen does nothing.
        if (isCheck)
        {
            m_EventReciv.RequestGetMailInfo(MailID);
            m_NewIcon.gameObject.SetActive(false);
        }
    }

    private void OnCheckedEvent(bool isTick)
    {
        if (!isTick)
        {
            // Clears the tick-all box without firing its handler, so the other rows keep their
            // ticks.
            m_EventReciv.CancleTickAll();
        }
    }
}
