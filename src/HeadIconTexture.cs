/*
 * Shows a role's head icon. InitHeadIcon sets a default texture and the self or other border, then
 * starts the SetPhoto coroutine. SetPhoto downloads the small photo if it is not stored locally,
 * loads it and swaps it in. ReleaseHeadIcon stops the coroutine, cancels any download and releases
 * the local texture of the previous role. Init calls Release first, so one component can be reused
 * across roles.
 */
using UnityEngine;
using System.Collections;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Logic.Third;

public class HeadIconTexture : MonoBehaviour 
{
    [SerializeField] private Texture2D  m_HeadIconBodyDefault = null;
    [SerializeField] private Texture2D  m_HeadIconGirlDefault = null;
    [SerializeField] private UISprite   m_picBorderSelf = null;
    [SerializeField] private UISprite   m_picBorderOther = null;

    [SerializeField] private UITexture  m_HeadIcon = null;

	public uint m_nRoleID = 0;
    private PhotoLoader m_downloadSmall;

    public void InitHeadIcon(uint roleID, bool isBody)
    {
        // Frees the previous role's coroutine, download and texture before the role ID is
        // replaced.
        ReleaseHeadIcon();

        m_nRoleID = roleID;
        // true selects m_HeadIconBodyDefault, false selects m_HeadIconGirlDefault; this texture
        // stays if no photo loads.
        if (isBody == true)
        {
            m_HeadIcon.mainTexture = m_HeadIconBodyDefault;
        }
        else
        {
            m_HeadIcon.mainTexture = m_HeadIconGirlDefault;
        }
        
        bool isMain = CommonLogicData.IsMainPlayer(roleID);
        this.m_picBorderSelf.gameObject.SetActive(isMain);
        this.m_picBorderOther.gameObject.SetActive(!isMain);

        // Started by name so that StopCoroutine("SetPhoto") in ReleaseHeadIcon can stop it.
        StartCoroutine("SetPhoto", roleID);
    }


	private IEnumerator SetPhoto(uint roleId)
	{
        IEnumerator itor = null;
        //处理小头像任务
        if (!PhotoLoader.JudgeHasTextureLocal(roleId, PhotoType.Small))
        {
            // Kept in a field so ReleaseHeadIcon can cancel a download that is still running.
            m_downloadSmall = new PhotoLoader();
            string imageName = roleId + "_" + (byte)PhotoType.Small;
            // The MD5 of the local ".lwp" file for this role and photo type is passed to the
            // download.
            string strMd5 = XQMD5.GetFileMd5String(CommonValue.ImageDir + imageName + ".lwp");
            itor = m_downloadSmall.DownloadPhoto(roleId, PhotoType.Small, strMd5, ServerSetting.DownloadIP, ServerSetting.DownloadPort, 
                                                  ThirdData.m_ServerId);
            
            // Drives the nested enumerator by hand and waits one frame per step, whatever the
            // nested step yields.
            while (itor.MoveNext())
                yield return null;
            m_downloadSmall.ReleaseDownLoad();
            m_downloadSmall = null;
        }

        //加载小头像到头像框
        if (PhotoLoader.JudgeHasTextureLocal(roleId, PhotoType.Small))
        {
            itor = PhotoLoader.LoadTextureLocal(roleId, PhotoType.Small);
            while (itor.MoveNext())
                yield return null;
            PhotoInfo smallInfo = PhotoLoader.GetLocalTexture(roleId, PhotoType.Small);
            if (smallInfo != null)
            {
                m_HeadIcon.mainTexture = smallInfo.m_Texture;
            }
        }
	}

    public void ReleaseHeadIcon()
    {
        StopCoroutine("SetPhoto");
        this.m_picBorderSelf.gameObject.SetActive(false);
        this.m_picBorderOther.gameObject.SetActive(true);

        if (m_downloadSmall != null)
        {
            m_downloadSmall.ReleaseDownLoad();
            m_downloadSmall = null;
        }

        // Called even when no photo was loaded; on the first init m_nRoleID is still 0.
        PhotoLoader.ReleaseLocalTexture(this.m_nRoleID, PhotoType.Small);
        m_nRoleID = 0;
    }
}
