/*
 * Shows a hot-activity picture in a grid cell, loading its texture asynchronously by picture name.
 * When the cell is shown, OnCellShow compares the incoming info with what is already loaded. Only
 * on a change, or when no texture is set yet, does it release the old texture and start a new
 * load. LoadTextureFinish assigns the texture once it arrives.
 */
using UnityEngine;
using PrideLor.Client.Logic.Activity;
using PrideLor.Client.Loader;
using PrideLor.Client.Common;


public class ActivityUI_PictureItem : MonoBehaviour
{
    [SerializeField]
    UITexture m_Tex = null;

    byte m_ActType = 0;

    public HotActivityInfo m_ActInfo;

    string m_PicName = string.Empty;


    public void ReleaseTex()
    {
        // Detach the texture from the widget before releasing it.
        m_Tex.mainTexture = null;

        if (!string.IsNullOrEmpty(m_PicName))
        {
            //回收纹理资源
            ExtraLoader.ReleaseExtraTexture(m_PicName, LoadTextureFinish);
            // An empty name marks that nothing is held, so a second release does nothing more.
            m_PicName = string.Empty;
        }
    }

    //被异步加载回调后调用
    void LoadTextureFinish(string strKey)
    {
        Texture tempTexture = ExtraLoader.GetExtraTexture(strKey);
        if (tempTexture != null)
        {
            m_Tex.mainTexture = tempTexture;
        }
        else
        {
            Debug.LogError("ActivityUI_PictureItem LoadTextureFinish, there is no texture : " + strKey);
        }
    }

    void SetHotAct(HotActivityInfo info)
    {
        if (info == null)
        {
            Debug.Log("Set Hot Activity Error: info is null");
            return;
        }
        // The texture object is hidden and shown around the load request; the image itself is set
        // later in LoadTextureFinish.
        m_Tex.gameObject.SetActive(false);
        m_ActInfo = info;
        m_PicName = info.m_PictureName;

        ExtraLoader.LoadExtraTextureAsync(m_PicName, LoadTextureFinish);

        m_ActType = info.m_ActivityType;

        m_Tex.gameObject.SetActive(true);
    }


    void OnCellAdd()
    {
        GlobalFunc.SetFont(gameObject);
    }

    void OnCellShow(object refreshData)
    {
        // The refresh data must be a HotActivityInfo; the cast throws for any other type.
        HotActivityInfo tempInfo = (HotActivityInfo)refreshData;
        if (m_ActInfo == null || m_ActInfo != tempInfo
            || m_ActType != tempInfo.m_ActivityType
            || !(m_PicName.Equals(tempInfo.m_PictureName))
            || m_Tex.mainTexture == null)
        {
            //回收上一个纹理
            ReleaseTex();

            //载入纹理并加载显示
            SetHotAct(tempInfo);
        }
    }
}
