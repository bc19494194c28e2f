/*
 * Draws one server entry in a draggable list: name, localized state text, a row of state sprites
 * and an optional sign sprite. The raw state and sign bytes from the server info are cast to
 * private enums. Each enum member carries a ServerStateSpriteAttribute whose sprite name
 * GetStringValue reads by reflection. InitItem links the item to its controller and panel so
 * clicks reach the controller, while Init refills the entry each time the item is reused.
 */
using PrideLor.Client.Data.Tips;
using System;
using System.Reflection;
using UnityEngine;

public class ServerInfoItem : DragpanelItem
{
    /// <summary>
    /// Values mirror the raw m_ServerState byte; the member name also serves as the key for the
    /// localized state text.
    /// </summary>
    private enum ServerState : byte
    {
        [ServerStateSpriteAttribute( "xf_lc" )]
        ServerState_Free = 101,

        [ServerStateSpriteAttribute( "xf_yj" )]
        ServerState_Busy = 102,

        [ServerStateSpriteAttribute( "xf_bm" )]
        ServerState_Full = 103,

        [ServerStateSpriteAttribute( "" )]
        ServerState_Close = 1
    }

    private enum ServerSign : byte
    {
        [ServerStateSpriteAttribute( "xf_tj" )]
        Commend = 1,

        [ServerStateSpriteAttribute( "xf_hb" )]
        Hot = 2,

        [ServerStateSpriteAttribute( "" )]
        Normal = 3,
    }

    /// <summary>
    /// Holds the sprite name that GetStringValue returns for the enum member it marks.
    /// </summary>
    class ServerStateSpriteAttribute : Attribute
    {
        private string m_SpriteName;

        public ServerStateSpriteAttribute( string spriteName )
        {
            m_SpriteName = spriteName;
        }

        public string SpriteName
        {
            get { return m_SpriteName; }
            protected set { m_SpriteName = value; }
        }
    }

    [SerializeField]
    UIDragPanelContents m_DragPanelContent = null;
    [SerializeField]
    UILabel m_LabelServerName = null;
    [SerializeField]
    UISprite m_SpriteSign = null;
    [SerializeField]
    UILabel m_LabelState = null;
    [SerializeField]
    UISprite[] m_SpriteState = null;
    [SerializeField]
    UISprite m_SpriteCheck = null;

    ServerInfoCtrl m_Ctrl = null;

    CParserServerInfo.ServerInfo m_ServerInfo = null;

    public bool IsSelect { set { m_SpriteCheck.gameObject.SetActive( value ); } }

    public void Init( CParserServerInfo.ServerInfo info )
    {
        m_ServerInfo = info;

        SetServerName( info.m_ServerName );
        SetState( (ServerState)info.m_ServerState );
        SetSign( (ServerSign)info.m_ServerSign );
    }

    public void InitItem( ServerInfoCtrl ctrl, UIDraggablePanel panel )
    {
        m_Ctrl = ctrl;
        m_DragPanelContent.draggablePanel = panel;

        // Marks this cached item as set up, so ServerInfoList skips InitItem when the item is
        // reused.
        m_HasInit = true;
    }

    private void SetServerName( string name )
    {
        m_LabelServerName.text = name;
    }

    private void SetState( ServerState state )
    {
        m_LabelState.text = SystemTips.GetTipsContent( state.ToString() );

        // The count grows with load and is clamped to the slots available. For example, Busy shows
        // 2 of 3 slots and hides the third, and with only 2 slots Full is cut from 3 to 2.
        int showStateNum = GetShowStateNum( state );
        if ( showStateNum > m_SpriteState.Length )
        {
            showStateNum = m_SpriteState.Length;
        }

        string spriteName = GetStringValue( state );
        int i = 0;
        for ( i = 0; i < showStateNum ; i++ )
        {
            m_SpriteState[ i ].spriteName = spriteName;
            m_SpriteState[ i ].gameObject.SetActive( true );
        }

        for ( ; i < m_SpriteState.Length ; i++ )
        {
            m_SpriteState[ i ].gameObject.SetActive( false );
        }
    }

    /// <summary>
    /// A value matching none of the four members shows no sprites.
    /// </summary>
    private int GetShowStateNum( ServerState state )
    {
        int showNum = 0;
        if ( state == ServerState.ServerState_Full )
        {
            showNum = 3;
        }
        else if ( state == ServerState.ServerState_Busy )
        {
            showNum = 2;
        }
        else if ( state == ServerState.ServerState_Free )
        {
            showNum = 1;
        }
        else if ( state == ServerState.ServerState_Close )
        {
            showNum = 0;
        }

        return showNum;
    }

    private void SetSign( ServerSign sign )
    {
        // Hidden for Normal and for a zero byte; any other value shows the sign widget.
        bool signShow = ( ( sign == ServerSign.Normal ) || ( ( byte )sign <= 0 ) ) ? false : true;

        m_SpriteSign.gameObject.SetActive( signShow );
        if ( signShow )
        {
            m_SpriteSign.spriteName = GetStringValue( sign );
        }
    }

    /// <summary>
    /// Finds the member's attribute by reflection; returns null for values with no named member,
    /// and the member name itself when no attribute is attached.
    /// </summary>
    string GetStringValue( Enum value )
    {
        Type enumType = value.GetType();
        // Get the enum literal name
        string enumName = Enum.GetName( enumType, value );
        if ( enumName == null )
        {
            return null;
        }
        // Get field info
        FieldInfo fieldInfo = enumType.GetField( enumName );
        // Retrieve the sprite attribute
        ServerStateSpriteAttribute attrib = Attribute.GetCustomAttribute( fieldInfo, typeof( ServerStateSpriteAttribute ) ) as ServerStateSpriteAttribute;
        if ( attrib == null )
        {
            return enumName;
        }
        return ( attrib == null ) ? null : attrib.SpriteName;
    }

    void OnClick()
    {
        if ( m_Ctrl != null )
        {
            m_Ctrl.OnClickItem( m_ServerInfo );
        }
    }
}
