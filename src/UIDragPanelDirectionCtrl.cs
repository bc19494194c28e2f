/*
 * Shows or hides the two end buttons of a draggable panel according to its scroll bar. The min
 * button shows while the scroll value is above m_ScrollMinValue, and the max button while it is
 * below m_ScrollMaxValue. Start picks the scroll bar for the chosen orientation and sets the
 * buttons once. After that, the buttons change only when Refresh is called.
 */
using UnityEngine;

public class UIDragPanelDirectionCtrl : MonoBehaviour
{
    public enum Orientation
    {
        Horizontal,
        Vertical
    }

    [SerializeField] UIDraggablePanel m_DraggablePanel;
    [SerializeField] GameObject m_ButtonMin;
    [SerializeField] GameObject m_ButtonMax;
    [SerializeField] Orientation m_Orientation = Orientation.Vertical;

    [SerializeField] float m_ScrollMinValue = 0.02f;
    [SerializeField] float m_ScrollMaxValue = 0.98f;
    UIScrollBar m_ScrollBar;

    void Start()
    {
        if (m_DraggablePanel != null)
        {
            if (m_Orientation == Orientation.Horizontal)
            {
                m_ScrollBar = m_DraggablePanel.horizontalScrollBar;
            }
            else if (m_Orientation == Orientation.Vertical)
            {
                m_ScrollBar = m_DraggablePanel.verticalScrollBar;
            }
      
            RefreshBtn();
        }
        else
        {
            Debug.LogError("DragableButtonShow.Strat m_DraggablePanel can not be null");
        }
    }

    public void Refresh()
    {
        // Refresh does nothing unless the panel can scroll in the chosen direction, so the buttons
        // keep their last state when the content fits.
        if (m_DraggablePanel != null && m_ScrollBar != null)
        {
            if (m_Orientation == Orientation.Horizontal)
            {
                if (m_DraggablePanel.shouldMoveHorizontally)
                {
                    RefreshBtn();
                }
            }
            else if (m_Orientation == Orientation.Vertical)
            {
                if (m_DraggablePanel.shouldMoveVertically)
                {
                    RefreshBtn();
                }
            }
        }
    }

    void RefreshBtn()
    {
        if (m_ButtonMin != null)
        {
            // With the defaults, a value of 0.01 hides the min button, and 0.5 shows both buttons.
            m_ButtonMin.SetActive(m_ScrollBar.scrollValue > m_ScrollMinValue);
        }
        if (m_ButtonMax != null)
        {
            m_ButtonMax.SetActive(m_ScrollBar.scrollValue < m_ScrollMaxValue);
        }
    }
}
