/*
 * Shows one pickable item in a grid slot: its name, an asynchronously loaded icon, a tick when the
 * controller reports its type as chosen, an effect sign and an optional attachment. Clicks are
 * forwarded to the pick controller. Binding a new item first releases the previous one's icon, and
 * a load callback that arrives after the slot has switched items is ignored. Destroying the object
 * releases the bound item too.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Item;

public class ClothEffect_PickItem : MonoBehaviour
{
    #region UI 控件

    [SerializeField]
    private UILabel m_ItemName;

    [SerializeField]
    private UITexture m_iconGoods;

    [SerializeField]
    private GameObject m_LoadingTexture;

    [SerializeField]
    Texture2D m_DefaultIcon;

    [SerializeField]
    GameObject m_Tick;

    [SerializeField]
    UIClothEffectSign m_EffectSign;

	[SerializeField]
	ClothEffectPickItemAttachBase m_Attach;

    #endregion

    /// <summary>
    /// Returns 0 when no item is bound; IsChoose passes it to the controller.
    /// </summary>
    public uint ItemType
    {
        get
        {
            uint type = 0;
            if ( m_ItemBase != null )
            {
                type = m_ItemBase.ItemInfo.m_nType;
            }
            return type;
        }
    }


    CItemBase m_ItemBase;

    ClothEffect_PickCtrl m_PickCtrl;

    public void SetControl(ClothEffect_PickCtrl ctrl)
    {
        m_PickCtrl = ctrl;
    }



    // 外部调用：初始化道具数据
    public void InitGoodItem(CItemBase refreshData, bool inGuide)
    {
        // A null item clears the slot. Passing the item that is already bound does nothing, so its
        // icon and tick are not rebuilt here; RefreshItem updates the tick.
        if (refreshData != null)
        {
            if (m_ItemBase != refreshData)
            {
                InitGoodItemSelf(refreshData, inGuide);
            }
        }
        else
        {
            DestroyGoodItem();
        }
    }

    private void EnableLoadingTexture(bool isEnable)
    {
        m_LoadingTexture.SetActive(isEnable);
    }

    private void LoadTexFinish(string strKey)
    {
        // Ignores a callback whose key no longer matches the bound item's icon, such as a load
        // finishing after the slot was rebound or cleared.
        if (null == m_ItemBase || m_ItemBase.m_ItemInfo.m_strIcon != strKey)
        {
            return;
        }

        Texture pTex = IconLoader.GetTexture( strKey );
        if (null != pTex)
        {
            m_iconGoods.mainTexture = pTex;
            m_iconGoods.cachedTransform.localScale = CommonFunc.GetTextureScale(pTex);
        }
        else
        {
            SetToDefaultItem();
            Debug.Log("ClothEffect_PickItem Atlas: " + strKey + " not exist");
        }

        EnableLoadingTexture(false);
    }

    private void InitGoodItemSelf( CItemBase itemBase , bool inGuide)
    {
        // Releases the previous item's icon request before binding the new one.
        DestroyGoodItem();

        // m_ItemBase is set before the load request, so the load callback and the state, label
        // and effect refreshes below read the new item.
        m_ItemBase = itemBase;

        if (null != m_iconGoods)
        {
            EnableLoadingTexture(true);
            IconLoader.LoadTextureAsync(itemBase.m_ItemInfo.m_strIcon, LoadTexFinish);
        }

        m_InGuide = inGuide;

        _RefreshItemState();

        _RefreshLabel();

        _RefershEffectLevel();

		if ( m_Attach != null )
		{
			if ( m_PickCtrl != null )
				m_Attach.Show( itemBase , m_PickCtrl.Seed );
			else
				m_Attach.Show(itemBase , null);
		}
    }
    

    // 释放道具
    public void DestroyGoodItem()
    {
        // Acts only while an item is bound, so repeated calls are harmless. The icon goes back to
        // the default and the texture is released with the same callback used to load it.
        if (null != m_ItemBase)
        {
            SetToDefaultItem();
            IconLoader.ReleaseTexture( m_ItemBase.m_ItemInfo.m_strIcon, LoadTexFinish);
            m_ItemBase = null;
        }
    }

    public void RefreshItem( bool inGuide )
    {

        _RefreshItemState();
    }

    // 刷新ui标签
    private void _RefreshLabel()
    {
        if (m_ItemBase != null)
        {
            m_ItemName.text = m_ItemBase.ItemInfo.m_strName;
        }
    }

    private void _RefreshItemState()
    {
        m_Tick.SetActive( IsChoose() );
    }
	
	bool IsChoose()
	{
		// Without a controller no item counts as chosen, so the tick stays hidden.
		if ( m_PickCtrl != null )
		{
			return m_PickCtrl.IsChooseGoods( ItemType );
		}
		
		return false;
	}

    void _RefershEffectLevel()
    {
        if (m_EffectSign != null )
        {
            m_EffectSign.Show(m_ItemBase);
        }
    }

    void Start()
    {
        // 大厅必会调用 预制原始值调用不了
        GlobalFunc.SetFont( gameObject );
    }

    void OnDestroy()
    {
        DestroyGoodItem();
    }


    void SetToDefaultItem()
    {
        m_iconGoods.mainTexture = m_DefaultIcon;
        m_iconGoods.cachedTransform.localScale = CommonFunc.GetTextureScale(m_DefaultIcon);
    }

    void OnClick()
    {
        if ( m_PickCtrl != null )
        {
            m_PickCtrl.OnChoose( this );
        }
    }

    bool m_InGuide = false;
}
