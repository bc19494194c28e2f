/*
 * Hosts the server picker on the login screen: Show activates it and fills the last-server label
 * and the list, remembering the preselected server id. Picking an item or closing both pass a
 * server id back to the login control and then hide the panel. Closing restores the id that was
 * given when the panel was opened.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Tips;

public class ServerInfoCtrl : MonoBehaviour
{
    [SerializeField]
    UILabel m_LabelLastServerName = null;

    [SerializeField]
    ServerInfoList m_ServerInfoList = null;

    [SerializeField]
    LoginUI_Control m_LoginCtrl = null;

    /// <summary>
    /// Id sent back to the login control when the panel is closed without a pick.
    /// </summary>
    int m_chooseSeverId = 0;

    public void Show( bool show, List<CParserServerInfo.ServerInfo> listServer, string lastServerName, int chooseSeverId )
    {
        gameObject.SetActive( show );
        if ( show )
        {
            Init( listServer, lastServerName, chooseSeverId );
        }
    }

    private void Init( List<CParserServerInfo.ServerInfo> listServer, string lastServerName, int chooseSeverId )
    {
        if ( m_LabelLastServerName != null )
        {
            m_LabelLastServerName.text = lastServerName;
        }

        if ( m_ServerInfoList != null )
        {
            m_ServerInfoList.InitItemList( listServer, chooseSeverId );
        }

        m_chooseSeverId = chooseSeverId;
    }

    public void OnClickItem( CParserServerInfo.ServerInfo serverInfo )
    {
        m_LoginCtrl.SetCurServer( serverInfo.m_ServerId );
        Show( false, null, string.Empty, 0 );
    }

    void OnClickClose()
    {
        m_LoginCtrl.SetCurServer( m_chooseSeverId );
        Show( false, null, string.Empty, 0 );
    }
}
