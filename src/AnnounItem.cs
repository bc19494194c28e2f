/*
 * Shows one announcement entry in a scrolling list: a title, an unread marker and a style badge,
 * all taken from the CAnnounceInfo passed to SetItemInfo. On a click, OnItemClick marks the entry
 * read the first time and tells the server and other UI. It then sends ShowAnnounce with the info
 * to the object in m_ControlReciv.
 */
using UnityEngine;
using PrideLor.Client.Loader;
using PrideLor.Client.Common;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Logic.Announcement;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Common.Messengers;
using PrideLor.Client.Network.Activity;
using PrideLor.Client.Data.Setting;

using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Logic.Tips;

public class AnnounItem : DragpanelItem
{
    [SerializeField]
    private UILabel m_Title;
    [SerializeField]
    private UISprite m_picNotRead;
    [SerializeField]
    private UISprite m_HotIcon;
    
    [SerializeField]
    private UIButtonMessage m_AnnounceButton;
    [SerializeField]
    private UICheckboxExtern m_AnnounceRadio;

    /// <summary>
    /// Set by AnnounItemListInit. When null, clicks only update the read state.
    /// </summary>
    public GameObject m_ControlReciv;                        //接收消息控制器
    public UIButtonMessage AnnounceButton { get { return m_AnnounceButton; } }
    public UICheckboxExtern AnnounceRadio { get { return m_AnnounceRadio; } }

    private CAnnounceInfo m_AnnounceInfo;

    /// <summary>
    /// Reads m_AnnounceInfo, so SetItemInfo must have stored an info first.
    /// </summary>
    public void RefreshNotReadIcon()
    {
        if (m_picNotRead != null)
        {
            m_picNotRead.gameObject.SetActive(!m_AnnounceInfo.m_hasRead);
        }
        else
        {
            Debug.LogError("ActivityItem SetActItem,  m_picNotRead can not be null.");
        }
    }

    public void SetItemInfo(CAnnounceInfo pInfo)
    {
        if (pInfo != null)
        {
            m_AnnounceInfo = pInfo;
            RefreshNotReadIcon();

            m_Title.text = pInfo.m_strAnnounceTitle;
            
            ///设置是否为热门（HOT）
            if (m_HotIcon != null)
            {
                m_HotIcon.gameObject.SetActive(true);
                // Hot, New and Limited each pick a badge sprite; any other style hides the badge.
                switch (m_AnnounceInfo.m_ActivityStyle)
                {
                case ActivityStyle.Hot: 
                    m_HotIcon.spriteName = "hot";
                    break;
                case ActivityStyle.New:
                    m_HotIcon.spriteName = "new";
                    break;
                case ActivityStyle.Limited:
                    m_HotIcon.spriteName = "xianliang";
                    break;
                default:
                    m_HotIcon.gameObject.SetActive(false);
                    break;
                }
            }
            else
            {
                Debug.LogError("AnnounItem SetItemInfo,  m_HotIcon can not be null.");
            }
        }

        // Set even when pInfo is null; in that case the earlier info and labels stay as they were.
        m_HasInit = true;
    }

    public void OnItemClick(GameObject go)
    {
        // The read flag makes this block run once per entry. It sets the local flag and icon
        // first, then broadcasts so the activity UI refreshes, then sends the read message with
        // the announcement id.
        if (!m_AnnounceInfo.m_hasRead)
        {
            m_AnnounceInfo.m_hasRead = true;
            RefreshNotReadIcon();
            Messenger.Broadcast("ACTIVITY_CONTROL_UI_REFRESH_ANNOUN");

            ///发送活动，公告已读（公告ID）
            GameMsg_C2S_ReadAnnouncement pMsg = new GameMsg_C2S_ReadAnnouncement();
            pMsg.m_nID = m_AnnounceInfo.m_nAnnounceID;
            NetworkMgr.SendMsg(pMsg);
        }

        if(m_ControlReciv != null)
        {
            // DontRequireReceiver lets the target lack a ShowAnnounce method without raising an
            // error.
            m_ControlReciv.SendMessage("ShowAnnounce",m_AnnounceInfo,SendMessageOptions.DontRequireReceiver);
        }
    }
}
