/*
 * Renders one row of the activity list. SetActItem binds an AllActivityInfo, shows its unread dot
 * and a claim icon when rewards are waiting, and loads its picture asynchronously. While the load
 * runs, a loading object and the default texture are shown. LoadIconFinish then swaps in the
 * loaded texture, or keeps the default when none is found, and hides the loading object.
 * OnHideItem releases the texture with the same callback and clears the bound info, so the pooled
 * row can be reused.
 */
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.Activity;
using UnityEngine;

/// <summary>
/// 单个Activity
/// </summary>
public class ActivityItem : DragpanelItem
{
    #region variable
    [SerializeField]private UISprite m_picNotRead = null;
    [SerializeField]private UITexture m_PicIcon = null;
    [SerializeField]private GameObject m_LoadingTexture = null;
    [SerializeField]private Texture2D m_defaultTex = null;
    [SerializeField]private UISprite m_GetIcon = null;

    [SerializeField]private UICheckboxExtern m_Checkbox = null;
    [SerializeField]private UIButtonMessage m_Button = null;

    public UIButtonMessage AnnounceButton
    {
        get { return m_Button; }
    }

    public UICheckboxExtern AnnounceRadio
    {
        get { return m_Checkbox; }
    }

    #endregion
    #region variable

    /// <summary>
    /// Set by SetActItem and cleared by OnHideItem; RefreshNotReadIcon reads m_hasRead from it
    /// without a null check.
    /// </summary>
    public AllActivityInfo m_ActInfo = null;

    #endregion
    #region help function

    private void LoadIconFinish(string strIcon)
    {
        Texture iconTex = IconLoader.GetTexture(strIcon);
        if (iconTex != null)
        {
            m_PicIcon.mainTexture = iconTex;
        }
        else
        {
            SetDefaultTexture();
            Debug.LogError("ActivityItem LoadIconFinish ,there is no icon: " + strIcon);
        }
        EnableLoadingTexture(false);
    }

    private void EnableLoadingTexture(bool isEnable)
    {
        m_LoadingTexture.SetActive(isEnable);
    }

    private void SetDefaultTexture()
    {
        m_PicIcon.mainTexture = m_defaultTex;
    }

    #endregion
    #region public function

    /// <summary>
    /// 更新红点
    /// </summary>
    public void RefreshNotReadIcon()
    {
        if (m_picNotRead != null)
        {
            m_picNotRead.gameObject.SetActive(!m_ActInfo.m_hasRead);
        }
        else
        {
            Debug.LogError("ActivityItem SetActItem,  m_picNotRead can not be null.");
        }
    }

    /// <summary>
    /// 设置活动结构
    /// </summary>
    /// <param name="info"></param>
    public void SetActItem(AllActivityInfo info)
    {
        if (info == null)
        {
            Debug.Log("Set Activity Item Error: info is null");
            return;
        }
        m_ActInfo = info;
        RefreshNotReadIcon();

        // Marks the row initialised, so ActivityItemListInit wires its checkbox and button only
        // the first time the pooled row is used.
        m_HasInit = true;
        EnableLoadingTexture(true);
        SetDefaultTexture();
        IconLoader.LoadTextureAsync(info.m_PictureName, LoadIconFinish);

        // The claim icon is hidden first because rows are reused; it is shown again only when
        // AllActivityData.HasRewards reports rewards for this activity type.
        m_GetIcon.gameObject.SetActive(false);
        if (AllActivityData.HasRewards(info.m_ActivityType))
        {
            m_GetIcon.spriteName = "huodong_lingqu";
            m_GetIcon.gameObject.SetActive(true);
        }
    }

    public override void OnHideItem()
    {
        if (m_ActInfo != null)
        {
            IconLoader.ReleaseTexture(m_ActInfo.m_PictureName, LoadIconFinish);
        }
        m_ActInfo = null;
    }
    #endregion
}
