/*
 * Loads one announcement picture. The icon name is read as an item id, and that item's atlas and
 * sprite are applied to m_Icon. The icon is hidden when the name is not a number or no item is
 * found. SetIcon is a coroutine that yields one frame per step of the atlas load.
 */
using System;
using System.Collections;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Setting;

using PrideLor.Client.Data.Item;


public class AnnounPicture : CacheItemBase
{
    [SerializeField]
    private UISprite m_Icon;

    public IEnumerator SetIcon(string iconName)
    {
        int nIconID = 0;
        // A non-numeric name gives a null item, which leads to the hidden branch below.
        bool bRet = Int32.TryParse(iconName, out nIconID);
        CItemInfo itemInfo = new CItemInfo();
        if (bRet)
            itemInfo = ItemDataMgr.GetByID((uint)nIconID);
        else
            itemInfo = null;

        if (m_Icon != null && itemInfo != null)
        {
            IEnumerator itor = UIAtlasLoader.LoadUIAtlasAsync(itemInfo.m_strIcon);
            // The loader iterator is advanced by hand, so the caller's coroutine can wait on it
            // frame by frame.
            while (itor.MoveNext())
            {
                yield return null;
            }

            UIAtlas picAtlas = (UIAtlas)UIAtlasLoader.GetUIAtlas(itemInfo.m_strAtlas);
            if (picAtlas != null)
            {
                m_Icon.atlas = picAtlas;
                m_Icon.spriteName = itemInfo.m_strIcon;
                // 计算物品图片的scale
                Vector3 spriteScale = GlobalFunc.SpriteScale(m_Icon.atlas, m_Icon.spriteName);
                m_Icon.cachedTransform.localScale = spriteScale;
            }
            else
            {
                Debug.LogError("Atlas: " + itemInfo.m_strAtlas + " not exist");
            }
            m_Icon.gameObject.SetActive(true);
        }
        else
        {
            m_Icon.gameObject.SetActive(false);
        }

    }
}
