/*
 * Renders one page of the stage map. SetPageInfo shows the default background, starts an
 * asynchronous load of the current zone's map texture with a loading indicator, and fills its grid
 * with stage items taken from a reusable item cache. LoadIconFinish is the callback for that load:
 * it swaps the texture in and hides the indicator. ReleaseBackground releases the texture and
 * restores the default. The two lookup methods scan the cached items for a matching StageIndex,
 * which the page list uses to place its markers and trigger stage effects.
 */
using UnityEngine;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;

public class LanternZone_StagePageItem : DragpanelItem
{
    [SerializeField] private UITexture      m_Background;
    [SerializeField] private UISimpleGrid   m_Grid;
    [SerializeField] private GameObject     m_Prefab;
    [SerializeField] private Texture2D      m_texDefault;
    [SerializeField] private GameObject     m_LoadingTexture;
    /// <summary>
    /// Name of the texture requested in SetPageInfo, kept so ReleaseBackground releases the same
    /// name. It stays empty until a load has been requested, and it keeps its old value when a
    /// later SetPageInfo finds no zone info.
    /// </summary>
    private          string                 m_MapIconName = string.Empty;
    private          LanternZone_StagePageList m_Control;
    /// <summary>
    /// Created on the first SetPageInfo. The two lookup methods read it without a null check, so
    /// they must not be called before SetPageInfo has run.
    /// </summary>
    private          DragpanelItemCache<LanternZone_StageItem> m_ItemCache;

    private void SetDefaultTexture()
    {
        m_Background.mainTexture = m_texDefault;
    }

    private void EnableLoadingTexture(bool isEnable)
    {
        m_LoadingTexture.SetActive(isEnable);
    }

    /// <summary>
    /// Callback for the asynchronous load. If the loader returns no texture, the default background
    /// set earlier stays in place and an error is logged. The loading indicator is hidden in both
    /// cases.
    /// </summary>
    private void LoadIconFinish(string strIcon)
    {
        Texture tex = IconLoader.GetTexture(strIcon);
        if (tex != null)
        {
            m_Background.mainTexture = tex;
        }
        else
        {
            Debug.LogError("LanternZone_StagePageItem LoadIconFinish, There is no Icon : " + strIcon);
        }
        EnableLoadingTexture(false);
    }

	/// <summary>
    /// 设置页面信息
    /// </summary>
    public void SetPageInfo(LanternZoneStagePageInfo info, LanternZone_StagePageList control, LanternZoneWndParam param)
    {
        if (info == null)
        {
            Debug.Log("Set Page Info Error: info is null");
            return;
        }

        // 初始化背景图
        SetDefaultTexture();
        // The default background is set first, so the page shows it while the map texture loads,
        // when loading fails, or when there is no zone info.
        if (LanternData.m_CurZoneInfo != null)
        {
            // The name is stored before the request so that ReleaseBackground can release it
            // later.
            m_MapIconName = LanternData.m_CurZoneInfo.m_ZoneMapName;
            EnableLoadingTexture(true);
            IconLoader.LoadTextureAsync(LanternData.m_CurZoneInfo.m_ZoneMapName, LoadIconFinish);
        }
        else
        {
            Debug.Log("Set Page Info Texture Error: CurZoneInfo is null");
        }


        m_Control = control;
        if (m_ItemCache == null)
        {
            m_ItemCache = new DragpanelItemCache<LanternZone_StageItem>(m_Prefab, m_Grid);
        }
        // The cache is reset before items are occupied, one for each entry in m_PageStageList. A
        // null item returned by OccupyItem is skipped.
        m_ItemCache.ResetCache();

        for (int i = 0; i < info.m_PageStageList.Count; ++i)
        {
            LanternZone_StageItem item = m_ItemCache.OccupyItem();
            if (item != null)
            {
                item.InitStageInfo(info.m_PageStageList[i], m_Control, param);
            }
        }
    }

    /// <summary>
    /// 释放背景
    /// </summary>
    public void ReleaseBackground()
    {
        // Releases the texture by the stored name, passing the same callback that was given to the
        // load, and then returns to the default texture.
        IconLoader.ReleaseTexture(m_MapIconName, LoadIconFinish);
        SetDefaultTexture();
    }

    /// <summary>
    /// 获取指定位置的关卡
    /// </summary>
    public LanternZone_StageItem GetCurStageItemByIndex(byte index)
    {
        // Linear scan of the cache's ItemList. It returns the first item whose StageIndex equals
        // index, or null if none matches. Null entries are logged and skipped.
        int count = m_ItemCache.ItemList.Count;
        LanternZone_StageItem item = null;
        for (int i = 0; i < count; ++i)
        {
            LanternZone_StageItem stageItem = m_ItemCache.ItemList[i];
            if (stageItem != null)
            {
                if (stageItem.StageIndex == index)
                {
                    item = stageItem;
                    break;
                }
            }
            else
            {
                Debug.LogError("LanternZone_StagePageItem LanternZone_StageItem failed.LanternZone_StageItem can not be null.");
            }
        }
        return item;
    }

    /// <summary>
    /// 获取关卡坐标
    /// </summary>
    public Vector3 GetCurStagePosByIndex(byte index)
    {
        // Same scan as GetCurStageItemByIndex, but it returns the item's local position. It
        // returns Vector3.zero when no item matches, which a caller cannot tell apart from an item
        // placed at the origin.
        int count = m_ItemCache.ItemList.Count;
        Vector3 pos = Vector3.zero;
        for (int i = 0; i < count; ++i)
        {
            LanternZone_StageItem stageItem = m_ItemCache.ItemList[i];
            if (stageItem != null)
            {
                if (stageItem.StageIndex == index)
                {
                    pos = stageItem.transform.localPosition;
                    break;
                }
            }
            else
            {
                Debug.LogError("LanternZone_StagePageItem GetCurStagePosByIndex failed.LanternZone_StageItem can not be null.");
            }
        }
        return pos;
    }
}
