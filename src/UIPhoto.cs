/*
 * Shows a role's portrait in a texture widget. The LoadPhoto coroutine first shows the default
 * texture for the given sex along with a loading marker. It then steps the photo download to its
 * end and puts the small local photo into the widget if one exists. ReleasePhoto frees the local
 * texture recorded by the last load.
 */
using System.Collections;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic.Third;
using UnityEngine;

[System.Serializable]
public class UIPhoto 
{
    [SerializeField]
    private DefaultTex[] m_DefaultTexArr;
    [SerializeField]
    private UITexture m_TexIcon;
    [SerializeField]
    private GameObject m_GoLoading;
    /// <summary>
    /// LoadPhoto records these values so that ReleasePhoto knows what to free; zero means nothing
    /// is held.
    /// </summary>
    private uint m_RoleID;
    private Sex_Type m_SexType;
    private PhotoType m_PhotoType;
    public IEnumerator LoadPhoto(uint roleID, Sex_Type sexType,PhotoType photoType)
    {
            m_RoleID = roleID;
            m_SexType = sexType;
            m_PhotoType = photoType;
            SetDefault();
            SetLoading(true);
            if (m_TexIcon != null)
            {
                PhotoLoader temPhotoLoader = new PhotoLoader();
                // The file name is the role id joined to the photo type's byte value, such as
                // 1001_2. The MD5 of the matching .lwp file in the image directory goes to the
                // download.
                string temPhotoName = roleID + "_" + (byte) photoType;
                string temMd5 = XQMD5.GetFileMd5String(CommonValue.ImageDir + temPhotoName + ".lwp");
                IEnumerator itor = temPhotoLoader.DownloadPhoto(roleID, photoType,temMd5,
                    ServerSetting.DownloadIP, ServerSetting.DownloadPort, ThirdData.m_ServerId);
                // The download enumerator is pumped one step per frame inside this coroutine.
                while (itor.MoveNext())
                {
                    yield return null;
                }

				// Only the small variant is looked up here, whatever photoType was passed. If it
				// is absent, the default texture stays.
				if (PhotoLoader.JudgeHasTextureLocal(roleID, PhotoType.Small))
				{
                    itor=PhotoLoader.LoadTextureLocal(roleID,PhotoType.Small);
                    while (itor.MoveNext())
                    {
                        yield return null;
                    }
                    //加载头像
                    PhotoInfo tempInfo = PhotoLoader.GetLocalTexture(roleID,PhotoType.Small);
                    if (tempInfo != null)
                    {
                        m_TexIcon.gameObject.SetActive(true);
                        m_TexIcon.mainTexture = tempInfo.m_Texture;
                    }
				}
        }
        // The loading marker is cleared on both paths, including when no texture widget is set.
        SetLoading(false);
    }

    public void SetTex(Texture2D tex)
    {
        if (m_TexIcon != null && tex != null)
        {
            m_TexIcon.mainTexture = tex;
        }
    }

    public void ReleasePhoto()
    {
        // A role id of zero skips the release, so a second call frees nothing.
        if(m_RoleID != 0)
            PhotoLoader.ReleaseLocalTexture(m_RoleID, m_PhotoType);
        m_RoleID = 0;
    }

    private void SetLoading(bool isLoading)
    {
        if (m_GoLoading != null)
        {
            m_GoLoading.SetActive(isLoading);
        }
    }

    private void SetDefault()
    {
        if (m_TexIcon != null)
        {
            Texture2D tex2D = GetDefaultTex(m_SexType);
            if (tex2D != null)
            {
                m_TexIcon.mainTexture = tex2D;
                m_TexIcon.gameObject.SetActive(true);
            }
            else
            {
                m_TexIcon.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Returns the first non-null entry whose sex matches, or null, which SetDefault turns into a
    /// hidden widget.
    /// </summary>
    private Texture2D GetDefaultTex(Sex_Type sexType)
    {
        if (m_DefaultTexArr != null)
        {
            DefaultTex tempTexData = null;
            for (int i = 0; i < m_DefaultTexArr.Length; i++)
            {
                tempTexData = m_DefaultTexArr[i];
                if (tempTexData != null && tempTexData.m_SexType == sexType)
                {
                    return tempTexData.m_DefaultTex;
                }
            }
        }
        return null;
    }

    [System.Serializable]
    private class DefaultTex
    {
        public Sex_Type m_SexType;
        public Texture2D m_DefaultTex;
    }
}
