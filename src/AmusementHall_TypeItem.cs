/*
 * One scene choice in the create-room type grid, showing that scene's icon. The grid drives it
 * through OnCellCreate, OnCellShow and OnCellHide. Showing a new scene starts an async icon load
 * behind a loading indicator, and LoadIconFinish swaps in the texture. Hiding releases the icon
 * with the same callback and restores the default texture, and m_SceneID is what the create panel
 * reads on click.
 */
using UnityEngine;
using System.Collections.Generic;
using PrideLor.Client.Loader;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Amusement;
using PrideLor.Client.Common;

public class AmusementHall_TypeItem : MonoBehaviour 
{
    [SerializeField] UITexture m_RoomIcon;
    [SerializeField] GameObject m_LoadingTexture;
    [SerializeField] Texture2D m_DefaultTex;
    [SerializeField] UIDragPanelContents m_DragContent;

    public int m_SceneID;
    public AmusementSceneData m_SceneInfo;

    void EnableLoadingTexture(bool isEnable)
    {
        m_LoadingTexture.SetActive(isEnable);
    }

    void SetRoomType(AmusementSceneData info)
    {
        if (info != null)
        {
            m_SceneInfo = info;
            m_SceneID = info.m_SceneID;
            EnableLoadingTexture(true);
            IconLoader.LoadTextureAsync(info.m_IconName, new Callback<string>(LoadIconFinish));
        }
    }

    void OnCellCreate(List<object> attachData)
    {
        // Index 1 is the drag panel, the second object attached in AmusementHall_TypeList.Awake;
        // index 0 is the create panel.
        UIDraggablePanel dragPanel = (UIDraggablePanel)attachData[1];
        m_DragContent.draggablePanel = dragPanel;
    }

    void OnCellAdd()
    {
        GlobalFunc.SetFont(gameObject);
    }

    void OnCellShow(object refreshData)
    {
        AmusementSceneData refreshSceneData = (AmusementSceneData)refreshData;
        if (refreshSceneData != null)
        {
            // The reload is skipped when the same scene data is shown again, so the icon is not
            // requested twice.
            if (m_SceneInfo == null
            || m_SceneInfo != refreshSceneData
            || m_SceneID != (byte)refreshSceneData.m_SceneID)
            {
                SetRoomType(refreshSceneData);
            }
        }
    }

    void OnCellHide()
    {
        if (m_SceneInfo != null)
        {
            IconLoader.ReleaseTexture(m_SceneInfo.m_IconName, new Callback<string>(LoadIconFinish));
            m_SceneInfo = null;
        }
        SetDefaultTexture();
    }

    void SetDefaultTexture()
    {
        m_RoomIcon.mainTexture = m_DefaultTex;
    }

    void LoadIconFinish(string strIcon)
    {
        // A missing texture falls back to the default, and the loading indicator is hidden in both
        // cases.
        Texture iconTexture = IconLoader.GetTexture(strIcon);
        if (iconTexture != null)
        {
            m_RoomIcon.mainTexture = iconTexture;
        }
        else
        {
            SetDefaultTexture();
        }
        EnableLoadingTexture(false);
    }
}
