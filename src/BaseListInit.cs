/*
 * Builds a list under this transform by cloning a prefab into a grid that a draggable camera moves
 * over. A caller runs Init first to clear old children and reset counters, then InitPerfab once
 * per item, then OnFinishInitPerfab once. When m_nNumPerPerfab is above 1, each clone holds that
 * many item slots, and the last clone's unused slots are destroyed at the end. If all items fit on
 * one page, drag components are stripped from the items.
 */
using UnityEngine;
using System;

public class BaseListInit : MonoBehaviour {
	
	[SerializeField]	protected Camera m_Target;
	[SerializeField]	protected GameObject m_Prefab;
	[SerializeField]	protected UIGridExtren m_Grid;
	[SerializeField]	protected GameObject	m_ItemMsgReciver = null;
	[SerializeField]	protected int 			m_nNumPerPerfab;
	[SerializeField]	protected int			m_nNumPerPage;
	[SerializeField]	protected float			m_x;
	[SerializeField]	protected float			m_y;
	
	/// <summary>
	/// Items added since the last Init; m_nCurIndex is derived from it.
	/// </summary>
	protected int 			m_nCurCount = 0;
	protected int			m_nCurIndex = 0;
	protected GameObject	m_aObj = null;
    protected XQUIDraggableCamera m_aDragCamera = null;
    /// <summary>
    /// Set from m_Prefab in Start; Init fails while this is null.
    /// </summary>
    protected GameObject m_CurPrefab = null;
	
	void Start(){
		m_CurPrefab = m_Prefab;	
	}
	
	public GameObject GetItemByName(string strName){
		Transform trans = this.transform.FindChild(strName);
		if(trans != null){
			return trans.gameObject;	
		}
		return null;
	}
	
	public void SetPageNum(int nPage){
		if(m_ItemMsgReciver != null){
			m_ItemMsgReciver.SendMessage("SetPageTag", nPage, SendMessageOptions.DontRequireReceiver);	
		}
	}
	
	/// <summary>
	/// Picks the child whose BoxCollider center, in world space, is nearest the camera on y when
	/// vertical, else x. Children without a collider are skipped, and a first child without one is
	/// returned unchecked. Ties keep the earlier child because the test is strictly less.
	/// </summary>
	public GameObject GetNearObj(bool bVertical, Vector3 vecCamPos){
		GameObject ret = null;
		if(this.transform != null && this.transform.childCount > 0){
			Transform child = this.transform.GetChild(0);
			if(child != null){
				ret = child.gameObject;	
			}
			
			if(ret != null && this.transform.childCount > 1){
				float fFitPos = (bVertical)? vecCamPos.y : vecCamPos.x;

				BoxCollider col = ret.GetComponent<BoxCollider>();
				if(col != null){
					Vector3 vecTemp = ret.transform.TransformPoint(col.center);
					float fTempPos = (bVertical)? vecTemp.y : vecTemp.x;
					for(int i=1; i<this.transform.childCount; i++){
						child = this.transform.GetChild(i);
						GameObject curTemp = child.gameObject;
						if(curTemp != null){
							BoxCollider curCol = curTemp.GetComponent<BoxCollider>();
							if(curCol != null){
								Vector3 curVec = curTemp.transform.TransformPoint(curCol.center);
								float fTempMove = (bVertical)? curVec.y : curVec.x;
								if(Math.Abs(fFitPos - fTempMove) < Math.Abs(fFitPos - fTempPos)){
									ret = curTemp;
									fTempPos = fTempMove;
								}
							}
						}
					}
				}
			}
		}
		return ret;
	}
	
	protected bool Init(bool bInitCamera){
		if(m_Target == null || m_Grid == null || m_ItemMsgReciver == null || m_CurPrefab == null){
			return false;	
		}
		
		m_aDragCamera = m_Target.GetComponent<XQUIDraggableCamera>();
		if(m_aDragCamera == null){
			return false;	
		}
		
		if(bInitCamera){
			InitCameraPos(m_x, m_y);
			SpringPosition pos = m_Target.GetComponent<SpringPosition>();
			if(pos != null){
				pos.enabled = false;	
			}
		}
		
		if(this.transform.childCount > 0){
			// Runs from last to first so indices stay valid. Each child is detached because
			// Destroy is deferred to the end of the frame, and childCount would otherwise still
			// include it.
			for(int i=this.transform.childCount; i>0; i--){
				Transform child = this.transform.GetChild(i - 1);
				child.gameObject.SetActive(false);
				child.parent = null;
				GameObject.Destroy(child.gameObject);
			}
		}
		
		m_nCurCount = 0;
		m_nCurIndex = 0;
		m_aObj = null;
		return true;
	}
	
	protected void InitPerfab(){
		if(m_nNumPerPerfab > 1){
			// With 3 slots per clone, counts 0,1,2,3 give indices 0,1,2,0, so clones are made at
			// counts 0 and 3.
			m_nCurIndex = m_nCurCount % m_nNumPerPerfab;
		}
		if(m_nCurIndex == 0 || m_nNumPerPerfab <= 1){
			m_aObj = (GameObject)UnityEngine.Object.Instantiate(m_CurPrefab, m_CurPrefab.transform.position, m_CurPrefab.transform.rotation);
			if(m_aObj != null){
				// The name is this transform's child count before the grid takes the clone.
				m_aObj.name = this.transform.childCount.ToString();
				m_Grid.AddItemToGrid(m_aObj);
				XQUIDragItem drag = m_aObj.GetComponent<XQUIDragItem>();
				if(drag != null){
					drag.draggableCamera = m_aDragCamera;
					if(m_nNumPerPerfab > 1){
						// Slots start inactive, only when the clone's root has an XQUIDragItem.
						for(int i=m_aObj.transform.childCount; i>0; i--){
							Transform child = m_aObj.transform.GetChild(i - 1);	
							if(child != null){
								XQUIDragItem dragchild = child.gameObject.GetComponent<XQUIDragItem>();	
								if(dragchild != null){
									dragchild.draggableCamera = m_aDragCamera;
								}
								child.gameObject.SetActive(false);
							}
						}
					}
				}
			}
		}
		m_nCurCount ++;
	}
	
	protected void OnFinishInitPerfab(){
		m_Grid.Reposition();
		if(m_aObj != null && m_nNumPerPerfab > 1 && m_nCurIndex < m_nNumPerPerfab -1){
			// Slots are found by name, so the prefab's slot children must be named "0" upward.
			// With 4 slots and 6 items, m_nCurIndex is 1, so slots "3" and "2" go.
			for(int i=m_nNumPerPerfab - 1; i > m_nCurIndex; i--){
				this.DestroyObjByTransform(m_aObj.transform.FindChild(i.ToString()));
			}
		}
		// A page size of 0 or less never strips drag components.
		if(m_nNumPerPage > 0 && m_nCurCount <= m_nNumPerPage){
			this.DisableCamera();	
		}
		if(m_aDragCamera != null){
			m_aDragCamera.SetCurAlignItem(null);
		}
	}
	
	private void InitCameraPos(float x, float y){
		if(m_Target != null){
			Vector3 curpos = m_Target.transform.localPosition;
			curpos.x = x;
			curpos.y = y;
			curpos.z = 0;
			m_Target.transform.localPosition = curpos;
		}
	}
	
	protected void DisableCamera(){
		if(this.transform.childCount > 0){
			for(int i=this.transform.childCount; i>0; i--){
				Transform child = this.transform.GetChild(i - 1);	
				if(child != null){
					XQUIDragItem drag = child.gameObject.GetComponent<XQUIDragItem>();	
					UnityEngine.Object.Destroy(drag);
					for(int j=child.childCount; j>0; j--){
						Transform childtemp = child.GetChild(j - 1);
						if(childtemp != null){
							XQUIDragItem dragtemp = childtemp.gameObject.GetComponent<XQUIDragItem>();	
							UnityEngine.Object.Destroy(dragtemp);
						}
					}
				}
			}
		}
	}
	
	protected void DestroyObjByTransform(Transform trans){
		if(trans != null){
			trans.gameObject.SetActive(false);
			trans.parent = null;
			UnityEngine.Object.Destroy(trans.gameObject);
		}
	}
}
