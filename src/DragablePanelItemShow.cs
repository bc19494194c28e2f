/*
 * Shows a child object only while this item's world position lies inside a rectangle set by two
 * dock transforms, checked every frame. Update does nothing until InitItem has run.
 */
using UnityEngine;


public class DragablePanelItemShow : MonoBehaviour {

    [SerializeField]
    private GameObject m_ShowGameObject;
    private Transform m_Trans = null;

    private Vector3 m_ShowTL = Vector3.zero;
    private Vector3 m_ShowBR = Vector3.zero;

    public Transform TransShowGameObject
    {
        get
        {
            return m_ShowGameObject == null ? null : m_ShowGameObject.transform;
        }
    }
    
    public void InitItem(Transform dockTL, Transform dockBR)
    {
        m_Trans = transform;
        if (dockTL != null)
        {
            m_ShowTL = dockTL.position;
        }
        if (dockBR != null)
        {
            m_ShowBR = dockBR.position;
        }
    }
    // Update is called once per frame
    void Update () 
    {
        if (m_ShowGameObject == null)
        {
            return;
        }
        if (m_Trans == null)
        {
            return;
        }
        // Bounds are inclusive: TL gives the minimum x and maximum y, BR the maximum x and minimum
        // y. With TL (0,10) and BR (20,0), position (5,5) shows the object and (25,5) hides it. A
        // null dock leaves that corner at the origin.
        if (m_Trans.position.x >= m_ShowTL.x &&
            m_Trans.position.x <= m_ShowBR.x &&
            m_Trans.position.y >= m_ShowBR.y &&
            m_Trans.position.y <= m_ShowTL.y)
        {
            m_ShowGameObject.SetActive(true);
        }
        else
        {
            m_ShowGameObject.SetActive(false);
        }
	}
}
