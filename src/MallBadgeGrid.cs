/*
 * Shows one badge slot, either as a 2D icon texture loaded asynchronously through IconLoader or,
 * for wedding rings, as a 3D effect instantiated under m_WeddingRingTransform. m_BadgeItem records
 * what is on screen and decides what must be released: ReleaseWeddingRingOrUIAtlas either destroys
 * the ring and releases its effect or releases the icon texture, then nulls m_BadgeItem.
 * SetBadgeItem and the SetWeddingRingItem coroutine reload only when the item type changes, and
 * both end by storing the new item. When nothing is shown, the icon is hidden and the optional
 * default label is shown.
 */
using System.Collections;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Item;
using PrideLor.Client.Loader;
using PrideLor.Client.Data.GeneEffect;

using static PrideLor.Client.Data.StaticData;


public class MallBadgeGrid : MonoBehaviour
{
    [SerializeField]
    private UITexture m_BadgeIcon;

    [SerializeField]
    GameObject m_LoadingTexture; // Loading temp texture 

    [SerializeField]
    Texture2D m_DefaultTexture; // Default texture

    [SerializeField]
    private Transform m_WeddingRingTransform;
    [SerializeField]
    private UISprite m_RingBackground;

    [SerializeField]
    private UILabel m_LblDefault;

    /// <summary>
    /// Only stored here; InitBadgeGrid resets it to 0.
    /// </summary>
    private int m_nBadgePos;
    private CItemInfo m_BadgeItem;
    /// <summary>
    /// Key of the last requested icon, used by OnDisable to release a texture when no badge item is
    /// recorded.
    /// </summary>
    private string m_LoadedItemName;
    private GameObject m_ringObj;

    /// <summary>
    /// Name of the effect currently loaded for the ring; reset to empty when the ring is unloaded.
    /// </summary>
    private string m_ringEffectName = string.Empty;

    public int BadgePos
    {
        get { return m_nBadgePos; }
        set { m_nBadgePos = value; }
    }

    public CItemInfo BadgeItem
    {
        get { return m_BadgeItem; }
    }

    // Loading temp texture when load key texture
    private void EnableLoadingTexture(bool isEnable)
    {
        m_LoadingTexture.SetActive(isEnable);
    }

    /// <summary>
    /// Callback for LoadTextureAsync. It falls back to the default texture when the loader has
    /// nothing under the key, and hides the loading placeholder either way. The same delegate is
    /// passed to ReleaseTexture.
    /// </summary>
    private void LoadTexFinish(string strKey)
    {
        Texture tex = IconLoader.GetTexture(strKey);
        if (tex != null)
        {
            m_BadgeIcon.mainTexture = tex;
        }
        else
        {
            SetToDefaultMallBadgeIcon();
            Debug.Log("MallBadgeGrid LoadTexFinish: " + strKey + " not exist");
        }
        
        EnableLoadingTexture(false);
    }

    public void SetBadgeItem(CItemInfo badgeItem)
    {
        // The placeholder is hidden first and turned on again below only if a new load actually
        // starts.
        EnableLoadingTexture(false);

        if (badgeItem != null)
        {
            m_BadgeIcon.gameObject.SetActive(true);
            if (m_LblDefault != null)
            {
                m_LblDefault.gameObject.SetActive(false);
            }

            // If the same item type is already shown, the current texture is kept and nothing is
            // reloaded.
            if (m_BadgeItem == null || badgeItem.m_nType != m_BadgeItem.m_nType)
            {
                // The release has to happen before m_BadgeItem is overwritten, because it reads
                // the old item's icon name and ring flag.
                ReleaseWeddingRingOrUIAtlas();

                // load new texture
                m_LoadedItemName = badgeItem.m_strIcon;
                EnableLoadingTexture(true);
                // LoadTexFinish may run on a later frame, so the placeholder stays visible until
                // it does.
                IconLoader.LoadTextureAsync(m_LoadedItemName, LoadTexFinish);
            }
        }
        else
        {
            // Only releases when something was shown before, so a null on an empty slot just
            // switches to the label.
            if (m_BadgeItem != null)
            {
                SetToDefaultMallBadgeIcon();
                ReleaseWeddingRingOrUIAtlas();
            }

            m_BadgeIcon.gameObject.SetActive(false);
            if (m_LblDefault != null)
            {
                m_LblDefault.gameObject.SetActive(true);
            }
        }

        // Stored after the load request, and also when the value is null, so the next call
        // compares against this item.
        m_BadgeItem = badgeItem;
    }

    /// <summary>
    /// Puts the slot back in its empty state: releases any shown item, hides the icon, shows the
    /// label and turns off the placeholder.
    /// </summary>
    public void InitBadgeGrid()
    {
        if (m_BadgeItem != null)
        {
            SetToDefaultMallBadgeIcon();
            ReleaseWeddingRingOrUIAtlas();
        }
        BadgePos = 0;
        m_BadgeIcon.gameObject.SetActive(false);
        if (m_LblDefault != null)
        {
            m_LblDefault.gameObject.SetActive(true);
        }
        EnableLoadingTexture(false);
    }

    /// <summary>
    /// A shown item is released along with its resources; otherwise only the last requested icon
    /// key is released.
    /// </summary>
    private void OnDisable()
    {
        if (m_BadgeItem != null)
        {
            SetToDefaultMallBadgeIcon();
            ReleaseWeddingRingOrUIAtlas();
            m_BadgeIcon.gameObject.SetActive(false);
            if (m_LblDefault != null)
            {
                m_LblDefault.gameObject.SetActive(true);
            }
        }
        else if (m_LoadedItemName != null)
        {
            IconLoader.ReleaseTexture(m_LoadedItemName, LoadTexFinish);
        }
    }

    /// <summary>
    /// Coroutine that hides the icon and the label whatever the input. A ring of the same type is
    /// kept; a different one is released and the new one loaded, yielding one frame per loading
    /// step. Because the release nulls m_BadgeItem, it stays null until the load ends.
    /// </summary>
    public IEnumerator SetWeddingRingItem(CItemInfo weddingRingItem)
    {
        m_BadgeIcon.gameObject.SetActive(false);
        if (m_LblDefault != null)
        {
            m_LblDefault.gameObject.SetActive(false);
        }

        if (weddingRingItem != null)
        {
            if (m_BadgeItem == null || weddingRingItem.m_nType != m_BadgeItem.m_nType)
            {
                ReleaseWeddingRingOrUIAtlas();

                // load new  wedding ring
                IEnumerator itor = LoadWeddingRing(weddingRingItem.m_nType);
                while (itor.MoveNext())
                {
                    yield return null;
                }
            }
        }
        else
        {
            ReleaseWeddingRingOrUIAtlas();
        }

        m_BadgeItem = weddingRingItem;
    }

    private void ReleaseWeddingRingOrUIAtlas()
    {
        if (m_BadgeItem != null)
        {
            if (m_BadgeItem.IsWeddingRing())
            {
                UnLoadWeddingRing();
            }
            else
            {
                IconLoader.ReleaseTexture(m_BadgeItem.m_strIcon, LoadTexFinish);
            }

            m_BadgeItem = null;
        }
    }
    private void UnLoadWeddingRing()
    {
        if (m_ringObj != null)
        {
            // Detaching first takes the ring out of the hierarchy at once, since Destroy only
            // removes the object at the end of the frame.
            m_ringObj.transform.parent = null;
            GameObject tmpRingObj = m_ringObj;
            m_ringObj = null;
            GameObject.Destroy(tmpRingObj);

            EffectLoader.ReleaseEffect(m_ringEffectName,null);
            m_ringEffectName = string.Empty;
        }
    }

    private IEnumerator LoadWeddingRing(uint itemType)
    {
        // With no effect info for this item type, nothing is created and m_ringEffectName keeps
        // its old value.
        CWeddingRingEffectInfo effectInfo = EffectInfoMgr.GetWeddingRingEffectInfoByItemId(itemType);
        if (effectInfo != null)
        {
            m_ringEffectName = effectInfo.m_RingEffectName;
            IEnumerator itor = EffectLoader.LoadEffectSync(m_ringEffectName);
            while (itor.MoveNext())
            {
                yield return null;
            }

            GameObject effectAsset = EffectLoader.GetEffectSource(m_ringEffectName);
            if (effectAsset != null)
            {
                m_ringObj = Instantiate(effectAsset) as GameObject;
                // The prefab's original scale is captured before resizing; particle children are
                // rescaled with it below.
                Vector3 ringLocalScale = m_ringObj.transform.localScale;
                m_ringObj.transform.parent = m_WeddingRingTransform;
                m_ringObj.transform.localPosition = Vector3.zero;
                float modelWidth = CommonFunc.GetMeshFilterWidth(m_ringObj.GetComponent<MeshFilter>());
                // Fallback size when the background sprite is not assigned.
                float ringBackgroundScale = 10;
                if (m_RingBackground != null)
                {
                    ringBackgroundScale = m_RingBackground.cachedTransform.localScale.x;
                    // The smaller of the background's x and y scales is used, so the ring fits
                    // both directions.
                    if (m_RingBackground.cachedTransform.localScale.x > m_RingBackground.cachedTransform.localScale.y)
                    {
                        ringBackgroundScale = m_RingBackground.cachedTransform.localScale.y;
                    }
                }
                else
                {
                    Debug.LogError("ringBackground is null");
                }
                // The ring is sized to 65% of the background's smaller side, measured in mesh
                // widths; for example, a background of 80 by 100 and a mesh width of 2 give 80 ×
                // 0.65 / 2 = 26.
                float scale = ringBackgroundScale * 0.65f / modelWidth;
                m_ringObj.transform.localScale = new Vector3(scale, scale, scale);

                // Moves the ring onto the UI layer.
                CommonFunc.SetLayer(m_ringObj, GameLayer.UI, true);

                int childCount = m_ringObj.transform.childCount;
                // Only direct children are checked; a child whose subtree holds any ParticleSystem
                // gets its scale set to its root scale multiplied component by component by the
                // ring's original scale.
                for (int i = 0; i < childCount; i++)
                {
                    Transform t = m_ringObj.transform.GetChild(i);
                    if (t != null)
                    {
                        ParticleSystem[] pss = t.GetComponentsInChildren<ParticleSystem>();
                        if (pss.Length > 0)
                        {
                            t.localScale = Vector3.Scale(CommonFunc.GetRootScale(t.gameObject),ringLocalScale);
                        }
                    }
                }
            }
        }
    }

    private void SetToDefaultMallBadgeIcon()
    {
        m_BadgeIcon.mainTexture = m_DefaultTexture;
    }
}
