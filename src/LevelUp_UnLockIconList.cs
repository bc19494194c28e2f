/*
 * Shows one icon for each unlocked game function on a level-up panel, reusing pooled sprite
 * instances in a grid. CreateIcons maps each id to a sprite name, takes a sprite from CreateIcon,
 * and rescales it to the sprite's natural size. CreateIcon clones the prefab only when no hidden
 * instance is left. ResetIcons hides every pooled sprite and label and rewinds both cursors.
 * CreateIcons does not reset the pool itself, so ResetIcons has to run first when the list is
 * rebuilt, or icons from the earlier call stay visible.
 */
using System.Collections.Generic;
using UnityEngine;

public class LevelUp_UnLockIconList : MonoBehaviour 
{
	[SerializeField]
	private UISprite m_preSprite;
	[SerializeField]
	private UISimpleGrid m_Grid;
	[SerializeField]
	private UILabel m_txtUnLockFun;
	
	private int m_nSpIndex;
	private int m_nLbIndex;
	
	private List<UISprite> m_ListIcons = new List<UISprite>();
	private List<UILabel> m_ListLabels = new List<UILabel>();
	
	public void CreateIcons( List<int> listIcons,string strTitle)
	{
		// An empty list returns before the title is set, which leaves the previous title in place.
		if( listIcons.Count == 0)
		{
			Debug.Log("[Info]List Icons Count == 0");
			return;
		}
		
		if( m_txtUnLockFun != null )
		{
			m_txtUnLockFun.text = strTitle;
		}
		
        for( int i = 0; i < listIcons.Count; i ++)
        {
            // Each int is narrowed to a byte before the enum cast, so only its low eight bits
            // select the function.
            string strSprite = FunIconHelper.Instance.GetFunIconSpriteName((FunIconHelper.UnlockGameFun)((byte)listIcons[i]));

            // An id with no sprite name is skipped without taking a pooled sprite.
            if( string.IsNullOrEmpty( strSprite ))
            {
                Debug.Log("[Info] Fun Icon InfoList No ID = " + listIcons[i]);
                continue;
            }
            UISprite	kSprite	= CreateIcon();

			kSprite.spriteName = strSprite;
			// 需要把图片缩放回原大小
            Vector3 vecScale = GlobalFunc.SpriteScale(kSprite.atlas, kSprite.spriteName);
            kSprite.cachedTransform.localScale = vecScale;
        }
	}
	
	public void ResetIcons()
	{
		for( int i = 0; i < m_ListIcons.Count; i ++)
		{
			m_ListIcons[i].gameObject.SetActive( false );
		}
		
		for( int i = 0; i < m_ListLabels.Count; i ++ )
		{
			m_ListLabels[i].text = string.Empty;
			m_ListLabels[i].gameObject.SetActive(false);
		}
		
		m_nSpIndex = 0;
		m_nLbIndex = 0;
	}
	
	UISprite CreateIcon()
	{
		UISprite kSprite = null;
		if (m_nSpIndex >= m_ListIcons.Count)
		{
			GameObject go = (GameObject)Instantiate(m_preSprite.gameObject);
			kSprite = go.GetComponent<UISprite>();
			m_ListIcons.Add( kSprite );
			m_Grid.AddItemToGrid(go);
		}
		else
		{
			kSprite = m_ListIcons[m_nSpIndex];
		}
		
		kSprite.gameObject.SetActive( true );
		m_nSpIndex ++;
		return kSprite;
	}
}
