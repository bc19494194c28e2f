/*
 * At start, replaces this object's children with m_ElemCount copies of a prefab and gives each one
 * a number from an arithmetic sequence on its first UILabel. It then hands each copy to the grid,
 * with m_Shifting, for placement. If no grid is assigned, Awake falls back to a UISimpleGrid on
 * the same object.
 */
using UnityEngine;

public class UIGridElemNumFiller : MonoBehaviour 
{
    [SerializeField]
    private int m_ElemCount = 0;

    [SerializeField]
    private GameObject m_ElemPreb =null;

    [SerializeField]
    private UISimpleGrid m_Grid=null;

    [SerializeField]
    private int m_StartNum = 1;

    [SerializeField]
    private int m_Interval = 1;

    [SerializeField]
    private Vector3 m_Shifting = Vector3.zero;

    void Awake()
    {
        if (m_Grid == null)
            m_Grid = GetComponent<UISimpleGrid>();
    }

    // Use this for initialization
    void Start () 
    {
        // remove existing
        for (int i=transform.childCount-1; i >= 0; i--)
        {
            // Walking from the last index down destroys every existing child, including any that
            // the scene placed here beforehand.
            Transform child = transform.GetChild(i);
            Destroy(child.gameObject);
        }

        if (m_ElemPreb != null && m_Grid != null)
        {
            // Numbers start at m_StartNum; the prefab is copied at its own world position and
            // rotation.
            int nNum = m_StartNum;
            for (int i = 0; i < m_ElemCount; ++i)
            {
                GameObject go = (GameObject)Instantiate(m_ElemPreb, m_ElemPreb.transform.position, m_ElemPreb.transform.rotation);
                if (go != null)
                {
                    UILabel label = go.GetComponentInChildren<UILabel>();
                    if (label != null)
                    {
                        label.text = nNum.ToString();
                    }
                    m_Grid.AddItemToGrid(go, m_Shifting);
                    // e.g. start 1, interval 2 and count 3 give the labels 1, 3 and 5; the number
                    // advances only when a copy was created.
                    nNum += m_Interval;
                }
            }
        }
    }
}
