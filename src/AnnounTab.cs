/*
 * Shows the detail of one announcement: title, content, pictures and an optional mall or recharge
 * link button. ShowAnnounce matches the ShowAnnounce message that AnnounItem sends by name. It
 * first measures the content in SetOrgPosition to place pictures and the link below the text, then
 * starts SetAnnouncePic. SetAnnouncePic lays pictures out three per row and pushes the link down
 * as rows are added. orgPosition and hyperlinkPos are shared by these steps and recomputed for
 * each announcement.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic.Announcement;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Network.SystemSetting;

public class AnnounTab : MonoBehaviour
{
    [SerializeField]
    private AnnounItemListInit m_AnnounceItemList;
    [SerializeField]
    private UIDraggablePanel m_ParentPanel;

    [SerializeField]
    private UILabel m_Title;                                //描述标题
    [SerializeField]
    private UILabel m_Content;                              //描述内容
    [SerializeField]
    private Transform m_Parent;                             //图片父节点
    [SerializeField]
    private GameObject m_PicPerfab;                         //图片预制件
    
    [SerializeField]
    private UIImageButton m_HyperMallBtn;
    [SerializeField]
    private UIImageButton m_HyperRechargeBtn;
    [SerializeField]
    private UILabel m_RechargeBtnLabel;

    [SerializeField]
    private ActivityUI_BriefList            m_BriefList;

    private ItemCache<AnnounPicture> m_ItemCache;
    /// <summary>
    /// The top-left slot for pictures and the link button's position, both recomputed from the
    /// content height on every ShowAnnounce.
    /// </summary>
    private Vector3 orgPosition = Vector3.zero;
    private Vector3 hyperlinkPos = Vector3.zero;

    public void InitAnnounceList(byte index)
    {
        m_AnnounceItemList.InitAnnounceItemList(AnnouncementData.ListAnnounce, index);
    }
    /// <summary>
    /// 完成首冲成功后刷新
    /// </summary>
    public void FinishFirstRecharge()
    {
        m_RechargeBtnLabel.text = SystemTips.GetTipsContent("Goods_Recharge");
    }
    private void ShowAnnounce(CAnnounceInfo pInfo)
    {
        if (pInfo!=null)
        {
            m_Title.text = pInfo.m_strAnnounceTitle;
            m_Content.text = pInfo.m_strAnnounceContent;

            SetOrgPosition(pInfo.m_strAnnounceContent);
            StartCoroutine(SetAnnouncePic(pInfo.m_listIcon));

            ///超链接处理
            if(1 == pInfo.m_nHyperlinkType)
            {
                m_HyperMallBtn.gameObject.SetActive(true);
                m_HyperMallBtn.transform.localPosition = hyperlinkPos;                 
                m_HyperRechargeBtn.gameObject.SetActive(false);
            }
            else if (2 == pInfo.m_nHyperlinkType && SystemSetting.IsOpenCharge())
            {
                m_HyperRechargeBtn.gameObject.SetActive(true);
                m_HyperRechargeBtn.transform.localPosition = hyperlinkPos;
                m_HyperMallBtn.gameObject.SetActive(false);
                //设置充值按钮的文本
                PlayerBase pPlayer = CommonLogicData.MainPlayer;
                // The first-recharge caption is used while that feature is on and the main player
                // has not yet made a first recharge. FinishFirstRecharge switches back to the
                // plain caption.
                if (SystemManager.SysMgr.m_FirstRechargeOpen && pPlayer != null && pPlayer.RoleAttr.HasFirstReCharge == false)
                {
                    m_RechargeBtnLabel.text = SystemTips.GetTipsContent("Goods_FirstRecharge");
                }
                else
                {
                    m_RechargeBtnLabel.text = SystemTips.GetTipsContent("Goods_Recharge");
                }
            }
            else
            {
                m_HyperMallBtn.gameObject.SetActive(false);
                m_HyperRechargeBtn.gameObject.SetActive(false);
            }
            
        }
        m_ParentPanel.ResetPosition();
    }

    /// <summary>
    /// 根据描述内容动态设置图片Vector3位置
    /// </summary>
    private void SetOrgPosition(string str)
    {
        int num = 0;
        string[] array = str.Split('\n');
        foreach (string ss in array)
        {
           Vector2 size = Vector2.zero;
           size = !String.IsNullOrEmpty(ss) ? m_Content.font.CalculatePrintedSize(ss, m_Content.supportEncoding, m_Content.symbolStyle) : Vector2.one;

           // Each source line counts its wrapped lines as floor(width × scale / lineWidth) + 1. A
           // width of 30 at scale 20 over lineWidth 400 gives 600/400, so 1 + 1 = 2 lines. Empty
           // lines use a width of 1 and so count as one line.
           int passageNum = ((int)(size.x * m_Content.cachedTransform.localScale.x / m_Content.lineWidth)) + 1;
           num = num + passageNum;
        }

        // The text block's height is the line count times the label's vertical scale, measured
        // down from the label's y. Pictures start 110 below it and the link 50 below.
        float y = m_Content.transform.localPosition.y - num * m_Content.cachedTransform.localScale.y;
        orgPosition = new Vector3(-100, y - 110, -2);        //图片位置
        hyperlinkPos = new Vector3(210, y - 50, -5);         //超链接位置
    }

    /// <summary>
    /// 设置描述图片
    /// </summary>
    private IEnumerator SetAnnouncePic(List<string> pList)
    {
        if (pList != null)
        {
            if (m_ItemCache == null)
            {
                m_ItemCache = new ItemCache<AnnounPicture>(m_PicPerfab, m_Parent);
            }
            m_ItemCache.ResetCache();
            
            int index = 0;
            int line = 0;
            for (int i = 0; i < pList.Count; i++)
            {
                AnnounPicture pItem = m_ItemCache.OccupyItem();
                if (pItem != null)
                {
                    // Pictures sit 110 apart, three to a row because index wraps after 2, starting
                    // at orgPosition.
                    Vector3 position = new Vector3(110 * index, -110 * line, 0);
                    pItem.transform.localPosition = orgPosition + position;
                    pItem.transform.localScale = new Vector3(1, 1, 1);

                    // The link moves down by one row height at the first picture of each new row.
                    Vector3 pos = hyperlinkPos;
                    if (index == 0 && line > 0)
                    {
                        pos.y -= 110;
                    }
                    hyperlinkPos = pos;
                    m_HyperMallBtn.transform.localPosition = hyperlinkPos;
                    m_HyperRechargeBtn.transform.localPosition = hyperlinkPos;

                    // Each picture's icon load is awaited before the next picture is placed, so
                    // they appear one after another.
                    IEnumerator itor = pItem.SetIcon(pList[i]);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                }

                // The column advances even when no picture was occupied, leaving that slot empty.
                ++index;
                if (index > 2)
                {
                    index = 0;
                    ++line;
                }
            }
        }
    }

    private void OnClickReturn()
    {
        // Restarts the brief list's movement and hides this detail view.
        m_BriefList.StartMoveBrief();
        this.gameObject.SetActive(false);
    }
}
