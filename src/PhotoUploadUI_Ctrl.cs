/*
 * Lets the local player view and replace their own profile photo. On show, two coroutines download
 * the player's small and big photos and display each one or a placeholder. The local-photo button
 * is hidden when the HideForIos function switch is on. The camera and photo buttons call
 * PCommonLogic.CaptureTexture with a temp folder. Its callback, OnCaptureTextureResult, loads the
 * captured small and big JPEGs and uploads the big one. If the upload reaches full progress, the
 * big photo is saved and the small one is copied into the photo cache. Update shows upload
 * progress as fill and percent text, or an error tip.
 */
using UnityEngine;
using System.Collections;
using PrideLor.Client.Loader;
using PrideLor.Client.Network.SystemSetting;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Common.Messengers;

public class PhotoUploadUI_Ctrl : UIWnd
{

    /// <summary>
    /// Passed to CaptureTexture as a byte: None 0, Camera 1, Photo 2.
    /// </summary>
    private enum CaptureType : byte
    {
        None = 0,
        Camera,
        Photo
    }

    [SerializeField] private UITexture m_BigTexture = null;
    [SerializeField] private UILabel m_BigProgressLabel = null;
    [SerializeField] private UISprite m_BigProgressSprite = null;
    [SerializeField] private GameObject m_BigLoading = null;
    [SerializeField] private GameObject m_BigNoneObj = null;

    [SerializeField] private UITexture m_SmallTexture = null;
    [SerializeField] private GameObject m_SmallNoneObj = null;

    [SerializeField] private GameObject m_BtnLocalPhoto = null;

    /// <summary>
    /// Set only during an upload from a capture; the display downloads use their own loaders and
    /// are not tracked here.
    /// </summary>
    private PhotoLoader m_UploadingInfo;

    public override UIFlag UIID
    {
        get { return UIFlag.ui_photoupload; }
    }


    public override void OnShowWnd(WndData wndData)
    {
        m_BigProgressLabel.text = string.Empty;
        m_BigProgressSprite.fillAmount = 0.0f;
        m_UploadingInfo = null;
        InitPhoto();
        // The button is shown only when the HideForIos function state is false.
        m_BtnLocalPhoto.SetActive(!SystemManager.SysMgr.GetFunctionState(FunctionSwitch.HideForIos));
        base.OnShowWnd(wndData);
    }

    public override void OnHideWnd()
    {
        // Releases the big texture of the current main player; with no player, nothing is
        // released.
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null)
        {
            PhotoLoader.ReleaseLocalTexture(player.RoleAttr.RoleID, PhotoType.Big);
        }
        base.OnHideWnd();
    }

    private void Update()
    {
        // Negative progress is not displayed; above 100 the label is capped at "100%", so 42 shows
        // fill 0.42 and "42 %".
        if (m_UploadingInfo != null && m_UploadingInfo.m_Progress >= 0)
        {
            m_BigProgressSprite.fillAmount = m_UploadingInfo.m_Progress / 100f;
            m_BigProgressLabel.text = (m_UploadingInfo.m_Progress <= 100.0f) ? (m_UploadingInfo.m_Progress +" %") : "100%";
            if (m_UploadingInfo.m_Progress >= 100)
            {
                m_BigProgressLabel.text = string.Empty;
                m_BigProgressSprite.fillAmount = 0f;
                m_UploadingInfo = null;
            }
        }

        // The error text replaces the label but leaves the fill where it was; after a completed
        // upload the field is already null, so this is skipped.
        if (m_UploadingInfo != null && !string.IsNullOrEmpty(m_UploadingInfo.ErrorMsgUpload))
        {
            m_BigProgressLabel.text = SystemTips.GetTipsContent(m_UploadingInfo.ErrorMsgUpload);
            m_UploadingInfo = null;
        }
    }

    private void InitPhoto()
    {
        // Without a main player neither coroutine starts and the panels keep their current state.
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null)
        {
            uint roleId = player.RoleAttr.RoleID;
            // Both coroutines run side by side, each with its own PhotoLoader.
            StartCoroutine(DisplayPhotoSmall(roleId));
            StartCoroutine(DisplayPhotoBig(roleId));
        }
    }

    private IEnumerator DisplayPhotoSmall(uint roleId)
    {
        // The placeholder shows until the small photo has been loaded.
        m_SmallTexture.gameObject.SetActive(false);
        m_SmallNoneObj.SetActive(true);

        PhotoLoader downloadSmall = new PhotoLoader();
        // The MD5 of the cached .lwp file is sent with the request.
        string strMd5Small = XQMD5.GetFileMd5String(CommonValue.ImageDir + roleId + "_" + (byte)(PhotoType.Small) + ".lwp");
        IEnumerator itor = downloadSmall.DownloadPhoto(roleId, PhotoType.Small, strMd5Small,
            PrideLor.Client.Data.Setting.ServerSetting.DownloadIP, PrideLor.Client.Data.Setting.ServerSetting.DownloadPort, PrideLor.Client.Logic.Third.ThirdData.m_ServerId);
        // Steps the download one frame at a time inside this coroutine.
        while (itor.MoveNext())
        {
            yield return null;
        }

        if (PhotoLoader.JudgeHasTextureLocal(roleId, PhotoType.Small))
        {
            itor = PhotoLoader.LoadTextureLocal(roleId, PhotoType.Small);
            while (itor.MoveNext())
            {
                yield return null;
            }
            PhotoInfo smallInfo = PhotoLoader.GetLocalTexture(roleId, PhotoType.Small);
            if (smallInfo != null)
            {
                m_SmallNoneObj.SetActive(false);
                m_SmallTexture.gameObject.SetActive(true);
                m_SmallTexture.mainTexture = smallInfo.m_Texture;
                // Broadcast only when the small photo is displayed; DONT_REQUIRE_LISTENER lets it
                // go out with no listener registered.
                Messenger<uint>.Broadcast("PHOTOIPLOAD_SHOW_PHOTO", roleId, MessengerMode.DONT_REQUIRE_LISTENER);
            }
            else
            {
                m_SmallTexture.gameObject.SetActive(false);
                m_SmallNoneObj.SetActive(true);
            }
        }
        else
        {
            m_SmallTexture.gameObject.SetActive(false);
            m_SmallNoneObj.SetActive(true);
        }
    }

    private IEnumerator DisplayPhotoBig(uint roleId)
    {
        m_BigTexture.gameObject.SetActive(false);
        m_BigNoneObj.gameObject.SetActive(true);
        // Only the big panel has a loading indicator, and it is turned off on every path below.
        m_BigLoading.SetActive(true);

        PhotoLoader downloadBig = new PhotoLoader();
        string strMd5Big = XQMD5.GetFileMd5String(CommonValue.ImageDir + roleId + "_" + (byte)(PhotoType.Big) + ".lwp");
        IEnumerator itor = downloadBig.DownloadPhoto(roleId, PhotoType.Big, strMd5Big,
            PrideLor.Client.Data.Setting.ServerSetting.DownloadIP, PrideLor.Client.Data.Setting.ServerSetting.DownloadPort, PrideLor.Client.Logic.Third.ThirdData.m_ServerId);
        while (itor.MoveNext())
        {
            yield return null;
        }

        if (PhotoLoader.JudgeHasTextureLocal(roleId, PhotoType.Big))
        {
            itor = PhotoLoader.LoadTextureLocal(roleId, PhotoType.Big);
            while (itor.MoveNext())
            {
                yield return null;
            }
            PhotoInfo bigInfo = PhotoLoader.GetLocalTexture(roleId, PhotoType.Big);
            if (bigInfo != null)
            {
                m_BigTexture.gameObject.SetActive(true);
                m_BigNoneObj.gameObject.SetActive(false);
                m_BigTexture.mainTexture = bigInfo.m_Texture;
            }
            else
            {
                m_BigTexture.gameObject.SetActive(false);
                m_BigNoneObj.gameObject.SetActive(true);
            }
        }
        else
        {
            m_BigTexture.gameObject.SetActive(false);
            m_BigNoneObj.gameObject.SetActive(true);
        }
        m_BigLoading.SetActive(false);
    }

    /// <summary>
    /// Callback from CaptureTexture; imageName is used only in the error log.
    /// </summary>
    private void OnCaptureTextureResult(string imageName)
    {
        StartCoroutine(CaptureTextureResult(imageName));
    }
    
    private IEnumerator CaptureTextureResult(string imageName)
    {
        // Both panels go back to placeholders before the captured files are loaded.
        m_SmallTexture.gameObject.SetActive(false);
        m_SmallNoneObj.SetActive(true);
        m_BigTexture.gameObject.SetActive(false);
        m_BigNoneObj.SetActive(true);
        m_BigLoading.SetActive(false);

        PlayerBase mainPlayer = CommonLogicData.MainPlayer;
        if (mainPlayer != null)
        {
            uint roleId = mainPlayer.RoleAttr.RoleID;
            m_BigTexture.gameObject.SetActive(false);
            m_BigNoneObj.SetActive(true);
            m_SmallTexture.gameObject.SetActive(false);
            m_SmallNoneObj.SetActive(true);
            
            // Captured files are read from the temp folder under ImageWWWDir, named by role id,
            // numeric PhotoType and .jpg. The first argument to LoadTextureLocal is the texture
            // key, built as role id, underscore and numeric type.
            string smallPhotoPath = CommonValue.ImageWWWDir + "temp/" + roleId + "_" + (byte)(PhotoType.Small) + ".jpg";
            IEnumerator itor = PhotoLoader.LoadTextureLocal(roleId + "_" + (byte)(PhotoType.Small), smallPhotoPath);
            while (itor.MoveNext())
            {
                yield return null;
            }
            PhotoInfo smallInfo = PhotoLoader.GetLocalTexture(roleId, PhotoType.Small);
            if (smallInfo != null)
            {
                m_SmallNoneObj.SetActive(false);
                m_SmallTexture.gameObject.SetActive(true);
                m_SmallTexture.mainTexture = smallInfo.m_Texture;
            }
            else
            {
                m_SmallTexture.gameObject.SetActive(false);
                m_SmallNoneObj.SetActive(true);
            }

            string bigPhotoPath = CommonValue.ImageWWWDir + "temp/" + roleId + "_" + (byte)(PhotoType.Big) + ".jpg";
            itor = PhotoLoader.LoadTextureLocal(roleId + "_" + (byte)(PhotoType.Big), bigPhotoPath);
            while (itor.MoveNext())
            {
                yield return null;
            }
            // The upload below runs only if the big capture loaded.
            PhotoInfo bigInfo = PhotoLoader.GetLocalTexture(roleId, PhotoType.Big);
            if (bigInfo != null)
            {
                m_BigTexture.gameObject.SetActive(true);
                m_BigNoneObj.SetActive(false);
                m_BigTexture.mainTexture = bigInfo.m_Texture;

                //up load image
                if (bigInfo != null)
                {
                    PhotoLoader uploader = new PhotoLoader();
                    // Stored so Update can show this upload's progress.
                    m_UploadingInfo = uploader;
                    // The MD5 is computed over the same bytes that are uploaded.
                    string strMd5 = XQMD5.GetByteMd5String(bigInfo.m_Bytes);
                    itor = uploader.UplaodPhoto(roleId, PhotoType.Big, strMd5, bigInfo.m_Bytes,
                       PrideLor.Client.Data.Setting.ServerSetting.UploadIP, PrideLor.Client.Data.Setting.ServerSetting.UploadPort, PrideLor.Client.Logic.Third.ThirdData.m_ServerId);

                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                    // Only a progress of exactly 100 saves the big photo and copies the small
                    // capture from the ImageDir temp folder to the cached .lwp path that
                    // DisplayPhotoSmall hashes.
                    if (uploader.m_Progress == 100.0f)
                    {
                        uploader.SaveAsLocalTexture(bigInfo.m_Bytes, roleId, PhotoType.Big);

                        string smallPhotoSrcPath = CommonValue.ImageDir + "temp/" + roleId + "_" + (byte)(PhotoType.Small) + ".jpg";
                        string smallPhotoDestPath = CommonValue.ImageDir + roleId + "_" + (byte)(PhotoType.Small) + ".lwp";
                        CopyLocalTexture(smallPhotoSrcPath, smallPhotoDestPath);
                    }
                    // Both broadcasts go out whether or not the upload reached 100.
                    Messenger<uint>.Broadcast("PHOTOIPLOAD_SHOW_PHOTO", roleId, MessengerMode.DONT_REQUIRE_LISTENER);
                    Messenger<uint>.Broadcast("QuestFunction", 17, MessengerMode.DONT_REQUIRE_LISTENER);
                }
            }
            else
            {
                m_BigNoneObj.SetActive(true);
                m_BigTexture.gameObject.SetActive(false);
            }
        }
        else
        {
            // With no main player, only the error is logged and the placeholders stay.
            Debug.LogError("CaptureTextureResult error." + imageName);
        }
    }

    /// <summary>
    /// Does nothing if the source is missing; an existing destination is overwritten, and copy
    /// failures are logged instead of thrown.
    /// </summary>
    private void CopyLocalTexture(string srcPath, string destPath)
    {
        if (System.IO.File.Exists(srcPath))
        {
            try
            {
                System.IO.File.Copy(srcPath, destPath, true);
            }
            catch (System.Exception e)
            {
                Debug.LogError("Copy texture failed." + e.Message);
            }
        }
    }

    private void DelLocalDirectory(string path)
    {
        if (System.IO.Directory.Exists(path))
        {
            try
            {
                System.IO.Directory.Delete(path, true);
            }
            catch (System.Exception e)
            {
                Debug.LogError("Delete texture failed." + e.Message);
            }
        }
    }

    #region Button event

    private void OnFromCameraClickEvent()
    {
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null)
        {
            InvokeDiffCameraAPI(CaptureType.Camera, player.RoleAttr.RoleID);
        }
    }

    private void OnFromPhotoClickEvent()
    {
        PlayerBase player = CommonLogicData.MainPlayer;
        if (player != null)
        {
            InvokeDiffCameraAPI(CaptureType.Photo, player.RoleAttr.RoleID);
        }
    }

    /// <summary>
    /// The CaptureType is passed as a byte along with the temp folder under ImageDir, which
    /// CaptureTextureResult and CopyLocalTexture later read from.
    /// </summary>
    private void InvokeDiffCameraAPI(CaptureType type, uint roleId)
    {
        PCommonLogic.CaptureTexture(OnCaptureTextureResult, (byte)type, roleId, CommonValue.ImageDir + "temp/");
    }

    #endregion

    private void OnCloseBtnClickEvent()
    {
        UIMgr.CloseUI(this);
    }

}
