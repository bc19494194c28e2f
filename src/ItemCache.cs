/*
 * A list-based item cache like DragpanelItemCache, except that it parents new items directly under
 * a transform instead of a grid and calls no OnShow or OnCreate hooks.
 */
using UnityEngine;
using System.Collections.Generic;

//不要再有任何脚本依赖这个脚本了

public class ItemCache<T> where T : CacheItemBase
{
	public ItemCache( GameObject preb , Transform parent )
	{
		m_Preb = preb;
		m_ItemParent = parent;
	}

	public List<T> ItemList
	{
		get
		{
			return m_ItemList;
		}
	}
	
	public int OccupyCount
	{
		get
		{
			return mOccupyCount;
		}
	}

	//把计数器置0, 不进行任何Item的隐藏操作. 
	public void ResetOccupyCountOnly()
	{
		mOccupyCount = 0;
	}
	
	/// <summary>
	/// 回收所有未使用的Item.
	/// </summary>
	public void RecycleUnOccupy()
	{
		// Used with ResetOccupyCountOnly: reset, occupy one item per entry, then call this to hide
		// only the leftover items, so reused items are never hidden and shown again.
		for( int i = mOccupyCount ; i < m_ItemList.Count ; ++i )
		{
			m_ItemList[ i ].gameObject.SetActive( false );
			m_ItemList[ i ].OnHideItem();
		}
	}
	
	
	public void ResetCache()
	{
		mOccupyCount = 0 ;
		for( int i = mOccupyCount ; i < m_ItemList.Count ; ++i )
		{
			m_ItemList[ i ].gameObject.SetActive( false );
			m_ItemList[ i ].OnHideItem();
		}
	}
	
	public T OccupyItem()
	{
		T t = null ;
		
		if( mOccupyCount < m_ItemList.Count )
		{
			t = m_ItemList[ mOccupyCount ] ;
			t.gameObject.SetActive( true );
			++mOccupyCount ;
		}
		else
		{
			GameObject go = (GameObject)GameObject.Instantiate( m_Preb , m_Preb.transform.position , m_Preb.transform.rotation ) ;
			if( go != null )
			{
				t = go.GetComponent<T>() ;
				if( t != null )
				{
					m_ItemList.Add( t );
					AddItemToParent( go ) ;
					++mOccupyCount ;
                    GlobalFunc.SetFont(t.gameObject);
				}
				else
				{
					GameObject.Destroy( go );
				}
			}
		}
		
		return t ;
	}
	
	void AddItemToParent( GameObject go)
	{
        go.transform.parent = m_ItemParent;
		go.SetActive( true );
		//temp code.
		Vector3 scale = go.transform.localScale;
		// Multiplies the prefab's scale by the parent's world scale. For example, prefab scale 1
		// under a parent with lossy scale 0.5 gives local scale 0.5. Position and rotation are
		// then reset to the parent's origin.
		go.transform.localScale = Vector3.Scale(scale, m_ItemParent.lossyScale);
		
		go.transform.localPosition = Vector3.zero;
		go.transform.localRotation = Quaternion.identity;
	}
	
	private int mOccupyCount = 0 ;
	private GameObject m_Preb = null ;
	private Transform m_ItemParent = null ;
	private List<T> m_ItemList = new List<T>();
}
