/*
 * Lays out the stage nodes and connecting lines of a zone and marks the node of the room's current
 * stage with a head marker. The marker shows the room host's small photo. RefreshLevels maps the
 * stage list onto the fixed node and line arrays, then calls RefreshSelect, which also restarts
 * the SetPhoto coroutine by name when the host changed. The photo is downloaded, loaded from local
 * storage and released through PhotoLoader, with a default picture based on sex shown in the
 * meantime.
 */
using System.Collections;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using PrideLor.Client.Network.Lantern;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Data.Setting;
using PrideLor.Client.Logic.Third;

public class LanternMultiLevel : MonoBehaviour
{
	[SerializeField]
	LanternMultiItem[]	m_Items;
	[SerializeField]
	LanternMultiLine[]	m_Lines;
	[SerializeField]
	GameObject			m_GoHead;
	[SerializeField]
	GameObject			m_GoHeadLoading;
	[SerializeField]
	UITexture			m_TexHead;
	[SerializeField]
	UIDraggablePanel	m_DraggablePanel;
	[SerializeField]
	Texture2D			m_TexDefaultMale;
	[SerializeField]
	Texture2D			m_TexDefaultFemale;

	LanternMultiItem	m_SelectItem;
	RoomPlayer			m_HostInfo;

	public void RefreshLevels(System.Collections.Generic.List<LanternZoneStageBriefInfo> infoList)
	{
		m_GoHead.SetActive(false);

		LanternZoneStageBriefInfo info	= null;
		LanternMultiItem 		item	= null;
		LanternMultiLine 		line	= null;
		if(null != infoList)
		{
			int i		= 0;
			int j		= 0;
			// j trails i by one. Line j joins node j to node j+1 and shows the unlock state of
			// stage j+1, so the first stage draws no line.
			j			= i - 1;
			for(; i < infoList.Count; i++)
			{
				info	= infoList[i];
				if(null != info)
				{
					if(i < m_Items.Length)
					{
						item		= m_Items[i];
						if(null != item)
						{
							item.gameObject.SetActive(true);
							item.RefreshStageInfo(info);
						}
					}

					if(j > -1 && j < m_Lines.Length)
					{
						line	= m_Lines[j];
						if(null != line)
						{
							line.Show(info.m_IsActived);
						}
					}
				}
				j++;
			}
			for(; i < m_Items.Length; i++)
			{
				item		= m_Items[i];
				if(null != item)
				{
					item.gameObject.SetActive(false);
				}
			}
			for(; j > -1 && j < m_Lines.Length; j++)
			{
				line		= m_Lines[j];
				if(null != line)
				{
					line.Hide();
				}
			}
		}

		RefreshSelect();
	}

	public void RefreshSelect()
	{
		LanternMultiItem item	= null;
		for(int i = 0; i < m_Items.Length; i++)
		{
			item			= m_Items[i];
			// When no node holds the room's current stage, the loop leaves item null and no node
			// is selected.
			if(null != item && RoomData.CurStageID == item.StageIndex)
			{
				break;
			}
			item			= null;
		}

		if(null != m_SelectItem)
		{
			m_SelectItem.RefreshSelect(false);
		}
		if(null != item)
		{
			item.RefreshSelect(true);
			m_GoHead.transform.position	= item.transform.position;
			m_GoHead.SetActive(true);
		}
		m_SelectItem					= item;

		m_DraggablePanel.ResetPosition();

		RoomPlayer hostInfo			= RoomData.HostRoomPlayer;
		// Starting the coroutine by name lets a StopCoroutine with the same name cancel a photo
		// load still running for an earlier host.
		if(hostInfo != m_HostInfo)
		{
			StopCoroutine("SetPhoto");
			StartCoroutine("SetPhoto", hostInfo);
		}
	}

	public void ReleasePhoto()
	{
		SetDefaultPhoto(m_HostInfo);
		// Clearing m_HostInfo makes the next RefreshSelect load the photo again, even for the same
		// host.
		if(null != m_HostInfo)
		{
			uint roleID			= m_HostInfo.RoleID;
			if(0 != roleID)
			{
				PhotoLoader.ReleaseLocalTexture(roleID, PhotoType.Small);
			}
			m_HostInfo			= null;
		}
	}

	void SetDefaultPhoto(RoomPlayer hostInfo)
	{
		Sex_Type	sexType		= Sex_Type.None;
		// A null host, or any sex other than male, gets the female default.
		Texture2D	tex			= m_TexDefaultFemale;
		if(null != hostInfo)
		{
			sexType				= hostInfo.RoleSex;
		}
		if(sexType == Sex_Type.Male)
		{
			tex					= m_TexDefaultMale;
		}
		m_TexHead.mainTexture	= tex;
	}

	IEnumerator SetPhoto(object obj)
	{
		RoomPlayer hostInfo		= obj as RoomPlayer;

		ReleasePhoto();
		m_HostInfo				= hostInfo;
		m_GoHeadLoading.SetActive(true);

		if(null != hostInfo)
		{
			uint roleID				= hostInfo.RoleID;
			PhotoLoader tempPhotoLoader = new PhotoLoader();
			string tempPhotoName    = roleID + "_" + (byte)PhotoType.Small;
	        // The hash of the cached photo file is passed to the download together with the
	        // download server address.
	        string tempMd5          = XQMD5.GetFileMd5String(CommonValue.ImageDir + tempPhotoName + ".lwp");
	        IEnumerator itor 		= tempPhotoLoader.DownloadPhoto(
	            roleID,
	            PhotoType.Small,
	            tempMd5,
	            ServerSetting.DownloadIP,
	            ServerSetting.DownloadPort,
                ThirdData.m_ServerId
	            );
        
	        while(itor.MoveNext()) {    yield return null;  }
        
	        if(PhotoLoader.JudgeHasTextureLocal(roleID, PhotoType.Small))
	        {
	            itor 		        = PhotoLoader.LoadTextureLocal(roleID, PhotoType.Small);
	            while(itor.MoveNext()) {    yield return null;  }
        
	            PhotoInfo tempInfo  = PhotoLoader.GetLocalTexture(roleID, PhotoType.Small);
	            if(null != tempInfo && null != tempInfo.m_Texture)
                {
	                m_TexHead.mainTexture	= tempInfo.m_Texture;
                }
	        }
		}
		else
		{
			Debug.LogError("LanternMultiLevel.SetPhoto host can not be null");
		}

		m_GoHeadLoading.SetActive(false);
	}
}
