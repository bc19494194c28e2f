/*
 * Shows one badge slot in the item bag. SetAsOpen records whether the slot is open and its
 * position. InitBadge switches the slot between an item's icon and an empty state. ReleaseTexture
 * returns the icon to IconLoader. Icons load asynchronously, with a loading indicator shown until
 * LoadTextureFinish applies the texture or falls back to m_DefaultTexture.
 */
using UnityEngine;
using PrideLor.Client.Network.Item;
using PrideLor.Client.Loader;
using PrideLor.Client.Common;

public class ItemBagBadge : MonoBehaviour {

    [SerializeField]
    UITexture    m_BadgeIcon;
    [SerializeField]
    GameObject   m_LoadingTexture;
    [SerializeField]
    UISprite     m_OpenIcon;
    [SerializeField]
    GameObject   m_GoTag;
    [SerializeField]
    Texture2D    m_DefaultTexture;
    
    bool         m_bHasOpen = false;
    ushort       m_nBadgePos;

    CEquipItem   m_BadgeItem = null;

    /// <summary>
    /// Icon path of the last requested load, which ReleaseTexture uses when no item is held.
    /// </summary>
    string       m_LoadedItemName;

    public bool IsOpen
    {
        get
        {
            return m_bHasOpen;
        }
    }

    public ushort BadgePos
    {
        get
        {
            return m_nBadgePos;
        }
    }

    public CEquipItem BadgeItem
    {
        get
        {
            return m_BadgeItem;
        }
    }

    public void SetAsOpen( bool bOpen, ushort badgePos )
    {
        m_bHasOpen = bOpen;
        m_nBadgePos = badgePos;

        m_BadgeIcon.gameObject.SetActive( false );
        m_OpenIcon.gameObject.SetActive( !m_bHasOpen );
        
        if ( m_GoTag != null )
        {
            m_GoTag.SetActive( m_bHasOpen );
        }

        EnableLoadingTexture( false );
    }

    void EnableLoadingTexture( bool isEnable )
    {
        m_LoadingTexture.SetActive( isEnable );
    }

    /// <summary>
    /// Callback for IconLoader.LoadTextureAsync. It hides the loading indicator whether or not a
    /// texture came back.
    /// </summary>
    void LoadTextureFinish( string strResPath )
    {
        Texture tex = IconLoader.GetTexture( strResPath );
        if (tex != null)
        {
            m_BadgeIcon.mainTexture = tex;
            m_BadgeIcon.cachedTransform.localScale = CommonFunc.GetTextureScale( tex );
        }
        else
        {
            Debug.Log( "ItemBagBadge LoadTextureFinish, tex is null. : " + strResPath );
            SetToDefaultItemBadegeIcon();
        }
        EnableLoadingTexture( false );       
    }

    public void InitBadge( CEquipItem badgeItem )
    {
        if ( badgeItem != null )
        {
            m_BadgeIcon.gameObject.SetActive( true );

            if ( m_GoTag != null )
            {
                m_GoTag.SetActive( false );
            }

            // A load starts only when no item was shown before or the new item's m_nType differs.
            // An item of the same type keeps the texture already shown.
            if ( m_BadgeItem == null || badgeItem.m_ItemInfo.m_nType != m_BadgeItem.m_ItemInfo.m_nType )
            {
                m_LoadedItemName = badgeItem.m_ItemInfo.m_strIcon;
                EnableLoadingTexture( true );
                IconLoader.LoadTextureAsync( badgeItem.m_ItemInfo.m_strIcon, LoadTextureFinish );
            }
            
        }
        else
        {
            // Clearing a slot that held an item restores the default texture and releases the old
            // icon before the reference is dropped.
            if ( m_BadgeItem != null )
            {
                SetToDefaultItemBadegeIcon();
                IconLoader.ReleaseTexture( m_BadgeItem.m_ItemInfo.m_strIcon, LoadTextureFinish );
                m_BadgeItem = null;
            }
                
            m_BadgeIcon.gameObject.SetActive( false );

            if ( m_GoTag != null )
            {
                m_GoTag.SetActive( true );
            }

            EnableLoadingTexture( false );
        }

        // Runs on both branches, so a null argument leaves the slot with no item.
        m_BadgeItem = badgeItem;
        
    }
    public void ReleaseTexture()
    {
        if (m_BadgeItem != null)
        {
            IconLoader.ReleaseTexture(m_BadgeItem.m_ItemInfo.m_strIcon, LoadTextureFinish);
            m_BadgeItem = null;
            SetToDefaultItemBadegeIcon();
            m_BadgeIcon.gameObject.SetActive(false);
        }
        else if( m_LoadedItemName != null )
        {
            IconLoader.ReleaseTexture(m_LoadedItemName, LoadTextureFinish);
        }
        
        
    }

    /// <summary>
    /// Also shows the m_GoTag marker when one is assigned.
    /// </summary>
    private void SetToDefaultItemBadegeIcon( )
    {
        m_BadgeIcon.mainTexture = m_DefaultTexture;
        if ( m_GoTag != null )
        {
            m_GoTag.SetActive( true );
        }
    }
}
