/*
 * Moves an arrow along one axis to the selected tab: ResetArrowTo snaps it to a tab by index,
 * while OnClickEvent tweens it to the clicked tab with iTween, which then calls OnAnimationEnd to
 * snap the arrow exactly onto the target's coordinate. Only the arrangement's axis changes; the
 * other coordinates are kept.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// 切换tab页面时，ArrowObj会像对应的Tab移动
/// </summary>
public class TabCtrl_ArrowType : MonoBehaviour 
{
    public enum Arrangement : byte
    {
        Horizontal,
        Vertical
    }

    [SerializeField]
    private Arrangement m_Arrangement = Arrangement.Horizontal;

    [SerializeField]
    private GameObject						m_objArrow;

	[SerializeField]
	private float							m_nSpeed;

    [SerializeField]
    private float                           m_nTime;
	
	[SerializeField]
	private GameObject[]					m_tabObjs;
	
	private GameObject						m_TargetObj;

    public void ResetArrowTo(int nIndex)
    {
        // An index past the end of the tab array only logs an error and leaves the arrow in place.
        if (nIndex < m_tabObjs.Length)
        {
            m_TargetObj = m_tabObjs[nIndex];
            Vector3 tTempPos = m_objArrow.transform.position;
			switch (m_Arrangement)
			{
				case Arrangement.Horizontal:
					m_objArrow.transform.position = new Vector3(m_TargetObj.transform.position.x, tTempPos.y, tTempPos.z);
                    break;
                case Arrangement.Vertical:
                    m_objArrow.transform.position = new Vector3(tTempPos.x, m_TargetObj.transform.position.y, tTempPos.z);
					break;
				default:
					break;
			}
        }
        else
        {
            Debug.LogError("TabCtrl_ArrowType ResetArrowTo :" + nIndex);
        }
    }

    public void OnClickEvent(GameObject obj)
    {
        m_TargetObj = obj;
        // The hash carries the speed and time fields, the target coordinate for the arrangement's
        // axis only, and a completion callback invoked on this object with the string end.
        Hashtable table = new Hashtable();
        table["speed"] = m_nSpeed;
        table["time"]  = m_nTime;
        switch (m_Arrangement)
        {
            case Arrangement.Horizontal:
                table["x"] = obj.transform.position.x;
                break;
            case Arrangement.Vertical:
                table["y"] = obj.transform.position.y;
                break;
            default:
                break;
        }
        table["oncomplete"] = "OnAnimationEnd";
        table["oncompleteparams"] = "end";
        table["oncompletetarget"] = gameObject;
        iTween.MoveTo(m_objArrow, table);
    }

    /// <summary>
    /// Final snap to the target recorded at click or reset time; the argument is not read.
    /// </summary>
    public void OnAnimationEnd(string f)
    {
        Vector3 tTempPos = m_objArrow.transform.position;
        switch (m_Arrangement)
        {
            case Arrangement.Horizontal:
                m_objArrow.transform.position = new Vector3(m_TargetObj.transform.position.x, tTempPos.y, tTempPos.z);
                break;
            case Arrangement.Vertical:
                m_objArrow.transform.position = new Vector3(tTempPos.x, m_TargetObj.transform.position.y, tTempPos.z);
                break;
            default:
                break;
        }
    }
}
