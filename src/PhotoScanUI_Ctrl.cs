/*
 * Shows a role's photo at full size. On show it reads the role id from the window data. A
 * coroutine then displays the cached small photo, downloads the big photo, loads it from disk and
 * swaps it in. Update mirrors the download's progress into a fill sprite and shows a tip text on
 * error. The big texture for that role is released when the window hides.
 */
using UnityEngine;
using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Loader;

public class PhotoScanUI_Ctrl : UIWnd
{
    [SerializeField] private UITexture m_PhotoTexture = null;
    [SerializeField] private UISprite m_BigProgressSprite = null;
    [SerializeField] private GameObject m_BigLoading = null;
    [SerializeField] private UILabel m_TipLabel = null;

    /// <summary>
    /// If the window data or its ExData is null, the id from the previous show stays in use.
    /// </summary>
    private uint m_RoleId = 0;
    
    /// <summary>
    /// Set only while the big download runs; Update polls it and clears it when the download
    /// completes or fails.
    /// </summary>
    private PhotoLoader m_DownloadingInfo;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_photoscan; }
    }

    public override void OnShowWnd(WndData wndData)
    {
        if (wndData != null && wndData.ExData != null)
        {
            m_RoleId = (uint)wndData.ExData;
        }

        m_BigProgressSprite.fillAmount = 0.0f;
        m_DownloadingInfo = null;
        m_TipLabel.text = string.Empty;

        StartCoroutine(LoadImage(m_RoleId));

        base.OnShowWnd(wndData);
    }
    public override void OnHideWnd()
    {
        if (m_RoleId != 0)
        {
            PhotoLoader.ReleaseLocalTexture(m_RoleId, PhotoType.Big);
        }
        base.OnHideWnd();
    }

    private void Update()
    {
        if (m_DownloadingInfo != null)
        {
            // Progress runs 0 to 100 and is scaled to the fill range, so 40 fills 0.4.
            m_BigProgressSprite.fillAmount = m_DownloadingInfo.m_Progress / 100f;
            // At 100 the bar empties and polling stops, which also skips the error check below in
            // that frame.
            if (m_DownloadingInfo.m_Progress >= 100)
            {
                m_BigProgressSprite.fillAmount = 0f;
                m_DownloadingInfo = null;
            }
        }

        // The error string is a tips key, turned into display text by SystemTips.
        if (m_DownloadingInfo != null && !string.IsNullOrEmpty(m_DownloadingInfo.ErrorMsgDownload))
        {
            m_TipLabel.text = SystemTips.GetTipsContent(m_DownloadingInfo.ErrorMsgDownload);
            m_BigProgressSprite.fillAmount = 0f;
            m_DownloadingInfo = null;
        }
    }

    private IEnumerator LoadImage(uint m_RoleId)
    {
        m_BigLoading.SetActive(true);
        // The small photo must already be cached; without it the photo widget is hidden and no big
        // download is tried.
        PhotoInfo smallInfo = PhotoLoader.GetLocalTexture(m_RoleId, PhotoType.Small);

        if (smallInfo != null)
        {
            m_PhotoTexture.gameObject.SetActive(true);
            m_PhotoTexture.mainTexture = smallInfo.m_Texture;

            IEnumerator itor = null;
            PhotoLoader downloadingInfo = new PhotoLoader();
            m_DownloadingInfo = downloadingInfo;
            // The MD5 of any local big file, whose path is built from role id, numeric PhotoType
            // and .lwp, is sent with the download request.
            string strMd5 = XQMD5.GetFileMd5String(CommonValue.ImageDir + m_RoleId + "_" + (byte)(PhotoType.Big) + ".lwp");
            itor = downloadingInfo.DownloadPhoto(m_RoleId, PhotoType.Big, strMd5,
                PrideLor.Client.Data.Setting.ServerSetting.DownloadIP, PrideLor.Client.Data.Setting.ServerSetting.DownloadPort, PrideLor.Client.Logic.Third.ThirdData.m_ServerId);
            // Stepping the iterator by hand, one frame per step, runs the download inside this
            // coroutine while Update reads m_DownloadingInfo.
            while (itor.MoveNext())
            {
                yield return null;
            }

            // If no big file exists after the download, the small photo stays on screen and an
            // error is logged.
            if (PhotoLoader.JudgeHasTextureLocal(m_RoleId, PhotoType.Big))
            {
                itor = PhotoLoader.LoadTextureLocal(m_RoleId, PhotoType.Big);
                while (itor.MoveNext())
                {
                    yield return null;
                }
                PhotoInfo bigInfo = PhotoLoader.GetLocalTexture(m_RoleId, PhotoType.Big);
                if (bigInfo != null)
                {
                    m_PhotoTexture.gameObject.SetActive(true);
                    m_PhotoTexture.mainTexture = bigInfo.m_Texture;
                }
            }
            else
            {
                Debug.LogError("Load Big Local Texture Error,File No Exist! Role id is : " + m_RoleId);
            }
        }
        else
        {
            m_PhotoTexture.gameObject.SetActive(false);
        }
        // The loading indicator is turned off on every path.
        m_BigLoading.SetActive(false);
    }

    private void OnCloseClickEvent()
    {
        UIMgr.CloseUI(this);
    }
}
