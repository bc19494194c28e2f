/*
 * Reusable UI objects built from a prefab. ComponentPool keeps released components on a stack and
 * instantiates a new one under its parent only when the stack is empty. DragpanelItemCache keeps
 * DragpanelItem objects in a list in creation order and hands them out by a running count. After a
 * reset, repeated OccupyItem calls reuse existing items first and create new ones only past the
 * end of the list.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;

public class ComponentPool<T> where T:Component
{
	public ComponentPool( GameObject prefab , Transform itemParent )
	{
		m_GoPrefab = prefab;
		if( m_GoPrefab != null )
		{
			m_TransPrefab = m_GoPrefab.transform;
		}
		m_ItemParent = itemParent;
	}
	
	/// <summary>
	/// Returns a pooled component or a new one, activated. Returns null when the prefab is missing
	/// or lacks T.
	/// </summary>
	public T GetComponent()
	{
		T t = null ;
		
		if( m_ComponentStack != null && m_ComponentStack.Count > 0 )
		{
			t = m_ComponentStack.Pop();
			
		}
		else
		{
			t = GetInstance();
		}
		
		if( t != null )
		{
			t.gameObject.SetActive( true );
		}
		
		return t;
	}
	
	/// <summary>
	/// The stack is created on the first release, and null components are ignored. Released objects
	/// are only deactivated; they keep their parent.
	/// </summary>
	public void ReleaseComponent( T t )
	{
		if( m_ComponentStack == null )
		{
			m_ComponentStack = new Stack<T>();
		}
		
		if( t != null )
		{
			t.gameObject.SetActive( false );
			m_ComponentStack.Push( t );
		}
	}
	
	private T GetInstance()
	{
		T t = null ;
		
		if( m_GoPrefab != null && m_TransPrefab != null )
		{
			GameObject go = GameObject.Instantiate( m_GoPrefab )as GameObject;
			if( go != null )
			{
				t = go.GetComponent<T>();
				
				if( t != null)
				{
					go.SetActive( true );
					// Local scale, position and rotation are copied from the prefab after
					// parenting, so the new object sits under its parent as the prefab sits under
					// its own.
					go.transform.parent = m_ItemParent ;

					go.transform.localScale = m_TransPrefab.localScale ;
					go.transform.localPosition = m_TransPrefab.localPosition; 
					go.transform.localRotation = m_TransPrefab.localRotation; 
					
					GlobalFunc.SetFont(go);
				}
				else
				{
					Debug.LogError("ComponentPool.GetInstance GetComponent fail T:"+typeof(T) );
					GameObject.Destroy( go );
				}
			}
		}
		
		return t ;
		
	}

	private Stack<T> m_ComponentStack = null ;
	private GameObject m_GoPrefab = null ;
	private Transform m_TransPrefab = null;
	private Transform m_ItemParent = null ;
}

//用于DragpanelItemCache 
public abstract class DragpanelItem : MonoBehaviour
{
	internal bool m_HasInit = false;
	public bool HasInit(){return m_HasInit;}
	//used by dragpanelItemCache
	public virtual UIDragPanelContents DragPanelContents { get { return null; } }
	public virtual void OnCreate() { }
	public virtual void OnShow() { }
	public virtual void OnHideItem() { }
}

//用于拖拽面板
public class DragpanelItemCache<T> where T:DragpanelItem
{
	public DragpanelItemCache( GameObject preb , UISimpleGrid grid)
	{
		m_Preb = preb;
		m_ItemsGrid = grid;
		mOffset = Vector3.zero;
		m_DragPanel = null;

	}
	
	public DragpanelItemCache( GameObject preb , UISimpleGrid grid , Vector3 offset )
	{
		m_Preb = preb;
		m_ItemsGrid = grid;
		mOffset = offset;
		m_DragPanel = null;
	}

    public DragpanelItemCache(GameObject preb, UISimpleGrid grid, UIDraggablePanel draggablePanel)
    {
        m_Preb = preb;
        m_ItemsGrid = grid;
        m_DragPanel = draggablePanel;
    }

	public DragpanelItemCache( GameObject preb , UISimpleGrid grid , Vector3 offset , UIDraggablePanel draggablePanel )
	{
		m_Preb = preb;
		m_ItemsGrid = grid;
		mOffset = offset;
		m_DragPanel = draggablePanel;
	}
	
	public List<T> ItemList
	{
		get
		{
			return m_ItemList;
		}
	}
	
	/// <summary>
	/// Hides every item and calls OnHideItem on each. Items stay in the list, so OccupyItem reuses
	/// them starting from index 0.
	/// </summary>
	public void ResetCache()
	{
		mOccupyCount = 0 ;
		for( int i = mOccupyCount ; i < m_ItemList.Count ; ++i )
		{
			m_ItemList[ i ].gameObject.SetActive( false ); 
			m_ItemList[ i ].OnHideItem();
		}
	}
	
	/// <summary>
	/// A reused item gets OnShow. A new item is added to the grid with the current offset, and gets
	/// OnCreate only when the cache was built with a draggable panel.
	/// </summary>
	public T OccupyItem()
	{
		T t = null ;
		
		if( mOccupyCount < m_ItemList.Count )
		{
			t = m_ItemList[ mOccupyCount ] ;
			t.gameObject.SetActive( true );
			t.OnShow();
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
					m_ItemsGrid.AddItemToGrid( go , mOffset );

                    //for dragpannel
                    if (m_DragPanel != null)
                    {
                        UIDragPanelContents dragPanelContents = t.DragPanelContents;
                        if (dragPanelContents != null)
                        {
                            dragPanelContents.draggablePanel = m_DragPanel;
                        }
                        t.OnCreate();
                    }

					m_ItemList.Add( t );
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
	
	public void ChangeOffset( Vector3 offset )
	{
		mOffset = offset ;
	}
	
	private int mOccupyCount = 0 ;
	private GameObject m_Preb = null ;
	private UISimpleGrid m_ItemsGrid = null ;
	
	private UIDraggablePanel m_DragPanel = null;
	private List<T> m_ItemList = new List<T>();
	private Vector3 mOffset = Vector3.zero ;
}
