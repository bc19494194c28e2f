/*
 * Shows the room header: its name, zero-padded id, lock icon and a settings button only the host
 * sees. It also swaps in a coloured background sprite from a named atlas. When the atlas isn't
 * cached it is loaded over several frames, and an empty name falls back to the default background.
 * ReleaseBackground restores the default before releasing the atlas.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.Amusement;
using PrideLor.Client.Loader;

public class AmusementUI_RoomInfomation : MonoBehaviour{
    [SerializeField] UISprite m_LockIcon;
    [SerializeField] UILabel m_RoomId;
    [SerializeField] UILabel m_RoomName;
	[SerializeField] UISprite m_RoomBackground;
	[SerializeField] GameObject m_InitRoomBackground;
	[SerializeField] UIImageButton m_ResetBtn; // 设置
    [SerializeField] AmusementUI_ChangeInfo m_RoomInfo;
	
	void OnClickPasswordBtn(){
		if (m_RoomInfo != null){
			m_RoomInfo.gameObject.SetActive(true);
			m_RoomInfo.InitChangeInfo();
		}
	}
	
    public void UpdateRoomInfo(uint id, string name)
	{
        m_RoomName.text = name;
		// "D3" pads to at least three digits: 7 becomes "007", while 1234 stays "1234".
		m_RoomId.text = id.ToString("D3");
	}

    public void ChangeRoomColor(string atlasName, string spriteName)
    {
        // Unity starts coroutines only on an active object, so the panel must be active for the
        // colour to change.
        StartCoroutine(SetRoomColor(atlasName, spriteName));
    }

    public void UpdateRoomLock(bool tolock){
        m_LockIcon.gameObject.SetActive(tolock);
    }

    #region 权限设置
    public void SetAuthority(bool ishost)
    {
		m_ResetBtn.gameObject.SetActive(ishost);
    }
    #endregion

	public void ReleaseBackground(string atlasName)
    {
        // The sprite drops its atlas reference before the atlas itself is released.
        SetBackgroudDefault();
        if (!string.IsNullOrEmpty(atlasName))
            UIAtlasLoader.ReleaseUIAtlas(atlasName);
	}

	IEnumerator SetRoomColor(string atlasName, string spriteName)
    {
        m_InitRoomBackground.gameObject.SetActive(false);
		
		if(!string.IsNullOrEmpty(atlasName)){
			
			UIAtlas atlas = UIAtlasLoader.GetUIAtlas(atlasName) as UIAtlas;
			
			if (atlas == null){
				
				// The loader's enumerator is stepped once per frame until it finishes, and then
				// the atlas is fetched again. If it is still null, both backgrounds stay hidden.
				IEnumerator itor = UIAtlasLoader.LoadUIAtlasAsync(atlasName);
				while (itor.MoveNext()){
					yield return null;
				}
	
				atlas = UIAtlasLoader.GetUIAtlas(atlasName) as UIAtlas;
			}
	
			if (atlas != null) {
			
	            m_RoomBackground.gameObject.SetActive(true);
				
				m_RoomBackground.atlas = atlas;
	            m_RoomBackground.spriteName = spriteName;
				m_RoomBackground.type = UISprite.Type.Sliced;
				m_RoomBackground.cachedTransform.localScale = new Vector3(376f,61f,1f);
			}
		}else{
			SetBackgroudDefault();
		}
	}

    private void SetBackgroudDefault()
    {
        m_RoomBackground.atlas = null;
        m_RoomBackground.gameObject.SetActive(false);

        m_InitRoomBackground.gameObject.SetActive(true);
        m_InitRoomBackground.transform.localScale = new Vector3(376f, 28f, 1f);
    }
}
