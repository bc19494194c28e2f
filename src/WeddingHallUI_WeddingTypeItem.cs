/*
 * A grid cell that shows one wedding room type's icon. The grid passes a WeddingRoomSceneInfo to
 * OnCellShow, which starts an asynchronous icon load and shows a loading indicator. LoadIconFinish
 * puts the loaded texture in place, or the default texture if none came back, and hides the
 * indicator. OnCellHide releases the icon through the same callback and resets to the default
 * texture.
 */
using UnityEngine;
using PrideLor.Client.Loader;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Couple;
using System.Collections.Generic;
using PrideLor.Client.Common;

public class WeddingHallUI_WeddingTypeItem : MonoBehaviour
{
	[SerializeField]
	private UITexture m_RoomIcon = null;
	[SerializeField]
    private GameObject m_LoadingTexture = null;
    [SerializeField]
    private Texture2D m_DefaultTex = null;
    [SerializeField]
    private UIDragPanelContents m_DragContent = null;

    public byte m_RoomType;
	public WeddingRoomSceneInfo m_RoomInfo = null;

    private void EnableLoadingTexture(bool isEnable)
    {
        m_LoadingTexture.SetActive(isEnable);
    }

    private void SetRoomType(WeddingRoomSceneInfo info)
    {
		m_RoomInfo = info;
		m_RoomType = info.m_nWeddingType;
        EnableLoadingTexture(true);
		IconLoader.LoadTextureAsync(info.m_strWeddingIcon, LoadIconFinish);
    }

    //控件被添加到网格时的回调
    private void OnCellCreate(List<object> attachData)
    {
        // Index 1 holds the drag panel because WeddingHallUI_WeddingTypeList.Awake attaches the
        // control first and the panel second.
        UIDraggablePanel clipPanel = (UIDraggablePanel)attachData[1];
        m_DragContent.draggablePanel = clipPanel;
    }

    private void OnCellAdd()
    {
        GlobalFunc.SetFont(gameObject);
    }

    //在网格控件显示时被调用
    private void OnCellShow(System.Object refreshData)    // 重载的时候会被调用（主要是调整内容）
    {
        WeddingRoomSceneInfo info = (WeddingRoomSceneInfo)refreshData;
        if (info != null)
        {
			// Reloads only for a different info object or a changed wedding type, so showing the
			// same entry again keeps the current icon without another load.
			if (m_RoomInfo == null ||
			    (m_RoomInfo != info || m_RoomType != info.m_nWeddingType))
            {
				SetRoomType(info);
			}
		}
    }

    //在控件被回收时会被调用
    private void OnCellHide()   // 回收的时候会被调用
    {
		if (m_RoomInfo != null)
        {
			IconLoader.ReleaseTexture(m_RoomInfo.m_strWeddingIcon, LoadIconFinish);
			m_RoomInfo = null;
		}
		SetDefaultTexture();
    }

    private void SetDefaultTexture()
    {
        m_RoomIcon.mainTexture = m_DefaultTex;
    }

    private void LoadIconFinish(string strIcon)
    {
		Texture texture = IconLoader.GetTexture(strIcon);
        if (texture != null)
        {
            m_RoomIcon.mainTexture = texture;
        }
        else 
        {
            SetDefaultTexture();
        }
        EnableLoadingTexture(false);
    }
}
