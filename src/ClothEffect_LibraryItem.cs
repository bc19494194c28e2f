/*
 * Shows one suit in a library page. InitItem stores the suit record, starts an asynchronous icon
 * load, writes the progress text and fill, and restores the highlight from the controller.
 * DestroyItem puts back the default icon and releases the icon request with the same callback that
 * registered it; page cells and OnDestroy call it. Clicks and drags are forwarded to the library
 * controller. SetClothEffectLibraryCtrl supplies that controller once and marks the item
 * initialised, so page cells that reuse the item leave it alone.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.Cloth;
using System.Text;
using UnityEngine;

public class ClothEffect_LibraryItem : DragpanelItem
{
    [SerializeField]
    private UILabel m_LabelProcess;

    [SerializeField]
    private UISprite m_SpriteProcess;

    [SerializeField]
    private UITexture m_SpriteIcon;

    [SerializeField]
    private GameObject m_LoadingTexture;

    [SerializeField]
    private Texture2D m_DefaultTex;

    [SerializeField]
    private GameObject m_Selected;

    [SerializeField]
    private GameObject m_Item;

    private ClothEffectSuitData m_SuitData;

    private ClothEffect_LibraryCtrl m_ClothEffectLibraryCtrl;

    private bool m_IsSelected;

    /// <summary>
    /// The setter keeps the highlight object in step with the flag. A missing highlight object just
    /// leaves the flag set.
    /// </summary>
    public bool IsSelected
    {
        get
        {
            return m_IsSelected;
        }
        set
        {
            m_IsSelected = value;
            if (m_Selected != null)
            {
                m_Selected.SetActive(m_IsSelected);	
            }
        }
    }

    public ClothEffectSuitData SuitData
    {
        get { return m_SuitData; }
    }

    void Awake()
    {
        if (m_Item != null)
        {
            // Only drags on the m_Item child are forwarded; the controller turns them into a page
            // event.
            UIEventListener.Get(m_Item).onDrag = OnDrag;	
        }
    }

    private void OnDrag(GameObject go, Vector2 delta)
    {
        if (m_ClothEffectLibraryCtrl != null)
        {
            m_ClothEffectLibraryCtrl.OnDragItem();	
        }
    }

    /// <summary> 优化注释:
	/// 是否显示加载状态
	/// </summary>
	private void EnableLoadingTexture(bool isEnable)
    {
        m_LoadingTexture.SetActive(isEnable);
    }

    /// <summary>
    /// Asynchronous icon callback. On success the icon is rescaled for the new texture. On failure
    /// the current icon is kept. The loading indicator is hidden in both cases.
    /// </summary>
    private void LoadIconFinish(string strKey)
    {
        Texture tex = IconLoader.GetTexture(strKey);
        if (tex != null)
        {
            m_SpriteIcon.mainTexture = tex;
            Vector3 scale = CommonFunc.GetTextureScale(tex);
            m_SpriteIcon.cachedTransform.localScale = scale;
        }
        EnableLoadingTexture(false);
    }

    public void InitItem(ClothEffectSuitData suitData)
    {
        m_SuitData = suitData;
        if (m_SpriteIcon != null)
        {
            EnableLoadingTexture(true);
            // LoadIconFinish is passed here and again to ReleaseTexture in DestroyItem, which
            // pairs the release with this request.
            IconLoader.LoadTextureAsync(suitData.SuitInfo.m_strIcon, LoadIconFinish);	
        }
        else
        {
            Debug.LogError("ClothEffect_LibraryItem LoadIconFinish,m_SpriteIcon can not be null.");
        }

        // Progress is read from the record's m_Progress as a percentage.
        SetProcess(suitData.m_Progress);

        if (m_ClothEffectLibraryCtrl != null)
        {
            // A reused item might still show an old highlight; this sets it from the controller's
            // selected id, which survives paging.
            IsSelected = m_ClothEffectLibraryCtrl.IsCurSuit(m_SuitData.SuitInfo.ID);
        }
    }

    public void SetClothEffectLibraryCtrl(ClothEffect_LibraryCtrl ctrl)
    {
        m_ClothEffectLibraryCtrl = ctrl;
        // m_HasInit belongs to the base class. Page cells check it through HasInit before
        // assigning a controller.
        m_HasInit = true;
    }

    public void DestroyItem()
    {
        // Only an item holding data releases anything, and clearing m_SuitData makes a second
        // call, such as OnDestroy after a page clear, do nothing.
        if (m_SuitData != null)
        {
            SetToDefaultMallItem();		
            IconLoader.ReleaseTexture(m_SuitData.SuitInfo.m_strIcon, LoadIconFinish);
            m_SuitData = null;
        }
    }

    public void RefreshItem()
    {
    }

    public void ShowPreview()
    {
        if (m_ClothEffectLibraryCtrl != null)
        {
            m_ClothEffectLibraryCtrl.ShowSuitEffectPreview(this);
        }
    }

    private void SetProcess(uint process)
    {
        StringBuilder builder = new StringBuilder();
        builder.Append(SystemTips.GetTipsContent("ClothEffect_Process"));
        // With process 45 the label is the "ClothEffect_Process" tip text followed by "45%", and
        // the sprite fill becomes 0.45.
        builder.Append(process.ToString() + "%");

        m_LabelProcess.text = builder.ToString();
        if (m_SpriteProcess != null)
        {
            m_SpriteProcess.fillAmount = process / 100.0f;	
        }
    }

    private void SetToDefaultMallItem()
    {
        m_SpriteIcon.mainTexture = m_DefaultTex;
        m_SpriteIcon.cachedTransform.localScale = CommonFunc.GetTextureScale(m_DefaultTex);
    }

    void OnDestroy()
    {
        DestroyItem();
    }

    private void OnClickEvent()
    {
        ShowPreview();
    }
}
