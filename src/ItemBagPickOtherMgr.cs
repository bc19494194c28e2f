/*
 * Serializable configuration that lazily creates one controller from a prefab and shows it with
 * caller data. Show instantiates the prefab once and keeps it inactive while parenting it under
 * m_TransParent at m_LocalPos and copying the prefab's scale and rotation. It then passes the data
 * to OnShow and only afterwards activates it; later calls reuse the same instance. IsCurUI lets a
 * caller pick the configuration that matches a UI flag, and Destroy deactivates and removes the
 * instance.
 */
using UnityEngine;
using PrideLor.Client.Common;

[System.Serializable]
public class ItemBagPickOtherMgr 
{
	[SerializeField] UIFlag m_UIFrom;
	[SerializeField] ItemBagPickOtherBase m_CtrlPrefab;
	[SerializeField] Transform m_TransParent;
	[SerializeField] Vector3 m_LocalPos = Vector3.zero;
	private ItemBagPickOtherBase m_Ctrl;

	public bool IsCurUI(UIFlag uiFrom)
	{
		return uiFrom == m_UIFrom;
	}
	
	public void Show(object data)
	{
		if(m_Ctrl == null)
		{
			GameObject tmp = null;
			if(m_CtrlPrefab != null)
			{
				tmp = GameObject.Instantiate(m_CtrlPrefab.gameObject) as GameObject;
				if(tmp != null)
				{
					tmp.SetActive(false);
					m_Ctrl = tmp.GetComponent<ItemBagPickOtherBase>();
					if(m_Ctrl != null)
					{
						m_Ctrl.transform.parent = m_TransParent;
						m_Ctrl.transform.localPosition = m_LocalPos;
						m_Ctrl.transform.localScale = m_CtrlPrefab.transform.localScale;
						m_Ctrl.transform.localRotation = m_CtrlPrefab.transform.localRotation;
						GlobalFunc.SetFont(tmp);
					}
					else
					{
						GameObject.DestroyImmediate(tmp);
					}
				}
			}
		}

		if(m_Ctrl != null)
		{
			m_Ctrl.OnShow(data);
			m_Ctrl.gameObject.SetActive(true);
		}
	}

	public void Destroy()
	{
		if(m_Ctrl != null)
		{
			m_Ctrl.gameObject.SetActive(false);
			GameObject.DestroyImmediate(m_Ctrl.gameObject);
		}
	}
}
