/*
 * Fills the server list from a list of server infos through an item cache that is created on first
 * use and reset on every call. Each item taken from the cache is linked to the controller and
 * panel once, marked selected when its id equals chooseServerId, and filled with its server data.
 * The panel position is reset afterwards.
 */
using PrideLor.Client.Data;
using PrideLor.Client.Logic;
using PrideLor.Client.Network;
using System.Collections.Generic;
using UnityEngine;

public class ServerInfoList : MonoBehaviour
{
    [SerializeField]
    UIDraggablePanel m_ParentPanel = null;
    [SerializeField]
    UISimpleGrid m_ItemsGrid = null;
    [SerializeField]
    GameObject m_Preb = null;

    [SerializeField]
    ServerInfoCtrl m_Control = null;

    DragpanelItemCache<ServerInfoItem> m_ItemCache = null;

    public void InitItemList( List<CParserServerInfo.ServerInfo> itemList, int chooseServerId )
    {
        if ( m_ItemCache == null )
        {
            m_ItemCache = new DragpanelItemCache<ServerInfoItem>( m_Preb, m_ItemsGrid );
        }

        m_ItemCache.ResetCache();

        for ( int i = 0; i < itemList.Count ; i++ )
        {
            ServerInfoItem avatarItem = m_ItemCache.OccupyItem();
            if ( !avatarItem.HasInit() )
            {
                avatarItem.InitItem( m_Control, m_ParentPanel );
            }

            avatarItem.IsSelect = ( itemList[ i ].m_ServerId == chooseServerId ) ? true : false;

            if ( avatarItem != null )
            {
                avatarItem.Init( itemList[ i ] );
            }
        }

        m_ParentPanel.ResetPosition();
    }
}
