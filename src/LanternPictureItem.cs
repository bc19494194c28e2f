/*
 * Shows one carousel picture cell. When the grid shows the cell with a new picture name, it
 * releases the old texture and loads the new one asynchronously behind a loading mask. It falls
 * back to a default texture if the loader returns nothing, and it releases the texture when
 * disabled.
 */
using UnityEngine;

using PrideLor.Client.Loader;
using PrideLor.Client.Network.Lantern;

public class LanternPictureItem : MonoBehaviour
{
	[SerializeField] private UITexture        m_Sprite;
	[SerializeField] private GameObject 	  m_LoadingTexture;
		
	[SerializeField] private Texture2D        m_texDefault;
	
	/// <summary>
	/// An empty name means no texture is held. Release only happens when this is non-empty.
	/// </summary>
	private string                            m_strPictureName = string.Empty;
	
	//设置默认背景图
	private void SetDefaultTexture()
	{
		m_Sprite.mainTexture = m_texDefault;
	}

	//控制遮罩Loading图的显示
	private void EnableLoadingTexture(bool isEnable)
	{
		m_LoadingTexture.SetActive(isEnable);
	}

	//icon资源加载完毕
	private void LoadIconFinish(string strKey)
	{
		Texture _texture = IconLoader.GetTexture(strKey);
		if (_texture != null)
		{
			m_Sprite.mainTexture = _texture;
		}
		else
		{
			SetDefaultTexture();
			Debug.LogError("LanternPictureItem SetLanternPicture , There is no texture : " + strKey);
		}
			
		EnableLoadingTexture(false);
	}

	//设置Item
	private void SetLanternPicture(LanternPictureInfo picInfo)
	{
		if (picInfo != null)
		{	
			m_strPictureName = picInfo.m_PictureSpriteName;
			
			EnableLoadingTexture(true);
			IconLoader.LoadTextureAsync(m_strPictureName, LoadIconFinish);
		}
		else
		{
			Debug.Log("Set Lantern Picture Error: picInfo is null");
		}
	}
	
	//预制点克隆时，进行的角度，字体等处理
	private void OnCellAdd()
	{
		GlobalFunc.SetFont(gameObject);
		gameObject.transform.localRotation = Quaternion.identity;
	}

	//Item展示时，进行的操作
	private void OnCellShow(object refreshData)
	{
		LanternPictureInfo picInfo = (LanternPictureInfo)refreshData;
		// If the picture name is unchanged, the cell skips the reload.
		if (picInfo != null && !m_strPictureName.Equals(picInfo.m_PictureSpriteName))
		{
			if (!string.IsNullOrEmpty(m_strPictureName))
			{
				// The release passes the same callback that was used for the load.
				IconLoader.ReleaseTexture(m_strPictureName, LoadIconFinish);
			}
			
			SetLanternPicture(picInfo);
		}
	}
	
	//Item隐藏时，释放其所用的资源
	private void OnDisable()
	{
		if (!string.IsNullOrEmpty(m_strPictureName))
		{
			IconLoader.ReleaseTexture(m_strPictureName, LoadIconFinish);
			// Clearing the name forces a fresh load the next time the cell is shown.
			m_strPictureName = string.Empty;
			SetDefaultTexture();
		}
	}
}
