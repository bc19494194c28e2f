/*
 * A top-list reward slot fills a goods item and loads a named background texture. Clicking it
 * sends the item to the control's RequestPreviewEquip.
 */
using System.Collections;
using UnityEngine;

using PrideLor.Client.Loader;
using PrideLor.Client.Network;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Common;

public class MagicArray_PreviewItemPreTop : DragpanelItem
{
    [SerializeField]
    private GlobUI_GoodsItem        m_GoodItem;
    [SerializeField]
    private UITexture               m_BgTexture;
    
    private MagicArray_PreviewControl m_PreviewControl;
    private CItemInfo m_ItemInfo;
    private string m_TextureName = string.Empty;
  
    public void InitUI(RewardItemElem rewardItemElem, string strName, MagicArray_PreviewControl previewControl)
    {
        m_PreviewControl = previewControl;
        CItemInfo tempItemInfo = ItemDataMgr.GetByID(rewardItemElem.m_nItemID);
        if(tempItemInfo != null)
        {
            m_ItemInfo = tempItemInfo;
            m_GoodItem.InitGlobItem(rewardItemElem.m_nItemID, rewardItemElem.m_nCount, rewardItemElem.m_nMatune);
        }

        m_TextureName = strName;
        // Started by name so OnDisable can stop it by name.
        StartCoroutine("StartLoadBgTexture");
    }

    /// <summary>
    /// Stops any load in progress, removes the texture from the slot, releases it by name and
    /// forgets the item.
    /// </summary>
    void OnDisable()
    {
        StopCoroutine("StartLoadBgTexture");
        ReleaseLoadBgTexture();
        m_ItemInfo = null;
    }

    void OnClickPreview()
    {
        m_PreviewControl.RequestPreviewEquip(m_ItemInfo);
    }

    /// <summary>
    /// Uses the texture if it is already loaded, otherwise loads it and reads it again; if it is
    /// still missing, the background stays unchanged.
    /// </summary>
    IEnumerator StartLoadBgTexture()
    {
        Texture tex = UIWndLoader.GetTexture(m_TextureName);
        if (tex == null)
        {
            IEnumerator itor = UIWndLoader.LoadTexture(m_TextureName);
            while (itor.MoveNext())
            { yield return null; }
        }

        tex = UIWndLoader.GetTexture(m_TextureName);
        if (tex != null)
        {
            m_BgTexture.mainTexture = tex;
        }
    }

    void ReleaseLoadBgTexture()
    {
        m_BgTexture.mainTexture = null;
        UIWndLoader.ReleaseTexture(m_TextureName);
    }
}
