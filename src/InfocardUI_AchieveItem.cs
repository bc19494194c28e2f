/*
 * Displays one achievement icon. SetAchieveItemInfo is a coroutine that loads the achievement
 * atlas, then picks the earned or unearned sprite and sizes the icon to it.
 */
using UnityEngine;
using System.Collections;
using PrideLor.Client.Loader;
using PrideLor.Client.Data;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Achieve;

public class InfocardUI_AchieveItem : DragpanelItem {

    [SerializeField]
    UISprite                m_AchieveIcon;

    ushort                  m_AchieveID;
    bool                    m_AchieveGet;

	public IEnumerator SetAchieveItemInfo( ushort achieveID, bool achGet)
	{
		// Work is skipped when the same ID and earned state were already applied. An ID of 0
		// always refreshes. The fields are updated before loading, so a later identical call is
		// skipped even if this one found no info.
		if( m_AchieveID == 0 || m_AchieveID != achieveID || m_AchieveGet!=achGet) {
			m_AchieveID = achieveID;
			m_AchieveGet = achGet;
			CAchieveInfo info = StaticData.AchieveInfoMgr.GetByID( achieveID);
			if( info != null) {
				IEnumerator itor = UIAtlasLoader.LoadUIAtlasAsync( "icon_chengjiu");
				while(itor.MoveNext())
					yield return null;
				UIAtlas achieveAtlas = UIAtlasLoader.GetUIAtlas( "icon_chengjiu") as UIAtlas;
				
				if( achieveAtlas != null) {
					m_AchieveIcon.atlas = achieveAtlas;
					if( achGet) {
						m_AchieveIcon.spriteName = info.m_strIcon;
					} else {
						// Unearned icons use the "_1" variant of the sprite. For example, "a12"
						// becomes "a12_1".
						m_AchieveIcon.spriteName = info.m_strIcon + "_1";
					}
					// The icon's scale is taken from the chosen sprite's size.
					Vector3 spriteScale = GlobalFunc.SpriteScale(m_AchieveIcon.atlas, m_AchieveIcon.spriteName);
					m_AchieveIcon.gameObject.transform.localScale = spriteScale;
				} else {
					Debug.LogError( "Atlas: icon_chengjiu not exist");
				}
			}
		}
	}
}
