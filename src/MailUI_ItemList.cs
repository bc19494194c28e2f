/*
 * Keeps the pooled mail rows in a DragpanelItemCache that Awake builds from the prefab and grid.
 * InitMailItemList hides every row, then takes one row per mail, wires it to the controller and
 * the radio root, and selects the first. TickAllMail and MailList let the controller act on the
 * rows. MailList reads the cache, so it needs Awake to have run.
 */
using System.Collections.Generic;
using PrideLor.Client.Network.Mail;
using UnityEngine;

/// <summary>
/// 类别: 界面类
/// 名称: MailUI_ItemList
/// 描述: 邮件Item 列表
/// </summary>
public class MailUI_ItemList : MonoBehaviour
{
    [SerializeField]
    private MailUI_Ctrl m_Control;
    [SerializeField]
    private UIDraggablePanel m_ParentPanel;
    [SerializeField]
    private UISimpleGrid m_MailGrid;
    [SerializeField]
    private GameObject m_Preb;

    /// <summary>
    /// Callers check activeSelf on entries of its ItemList before using them.
    /// </summary>
    private DragpanelItemCache<MailUI_Item> m_ItemCache;

    private void Awake()
    {
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<MailUI_Item>(m_Preb, m_MailGrid);
        }
    }

    public List<MailUI_Item> MailList
    {
        get { return m_ItemCache.ItemList; }
    } 

    /// <summary>
    /// 初始化邮件列表
    /// </summary>
    /// <param name="mailList"></param>
    public void InitMailItemList(List<MailBaseInfo> mailList)
    {
        HideAllMailItem();
        int countNum = mailList.Count;
        for (int i = 0; i < countNum; i++)
        {
            MailUI_Item mailItem = m_ItemCache.OccupyItem();
            if (mailItem != null)
            {
                mailItem.m_EventReciv = m_Control;
                mailItem.MailCheckbox.radioButtonRoot = transform;
                mailItem.SetMailItemInfo(mailList[i]);
                if(i == 0)
                {
                    // An already checked box would not report a change, so in that case the first
                    // mail is opened by a direct call; otherwise the box is checked instantly.
                    if(mailItem.MailCheckbox.isChecked)
                    {
                        mailItem.OnClickMailItem(true);
                    }
                    else
                    {
                        mailItem.MailCheckbox.CheckedInstantly = true;
                    }
                }
            }
        }
        // Scrolls back to the top after the rebuild.
        m_ParentPanel.ResetPosition();
    }


    /// <summary>
    /// 点击后会自动去掉每个Item的活动状态
    /// </summary>
    /// <param name="isTick"></param>
    public void TickAllMail(bool isTick)
    {
        int countNum = m_ItemCache.ItemList.Count;
        for (int i = 0; i < countNum; i++)
        {
            MailUI_Item mailItem = m_ItemCache.ItemList[i];
            if (mailItem != null)
            {
                // Only visible rows are changed; null rows are logged.
                if (mailItem.gameObject.activeSelf)
                {
                    mailItem.IsTickMail = isTick;
                }
            }
            else
            {
                Debug.LogError("MailUI_ItemList TickAllMail failed.MailUI_Item can not be null.");
            }

        }
    }

    /// <summary>
    /// 隐藏所有邮件列表
    /// </summary>
    public void HideAllMailItem()
    {
        // The null check lets this be called before Awake has built the cache.
        if (m_ItemCache != null)
        {
            m_ItemCache.ResetCache();
        }
    }
}
