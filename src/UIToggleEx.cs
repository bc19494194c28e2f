/*
 * Switches between two GameObjects, with m_GoShow active when the state is true and m_GoHide
 * active otherwise, and reports each new state to a callback. Init stores the callback and the
 * first state, and clicks then flip the state.
 */
using PrideLor.Client.Common;
using UnityEngine;

public class UIToggleEx : MonoBehaviour 
{
    #region 序列化数据

    [SerializeField]
    private GameObject m_GoShow;
    [SerializeField]
    private GameObject m_GoHide;

    #endregion
    
    #region Public Methods

    /// <summary>
    /// Also fires the callback right away with the initial state, so a listener receives it without
    /// a click.
    /// </summary>
    public void Init(bool isShow, Callback<bool> onToggle)
    {
        m_OnToggle = onToggle;
        m_IsShow = isShow;
        Refresh(isShow);
        OnToggle(isShow);
    }

    #endregion

    #region Private Methods

    public void Toggle()
    {
        m_IsShow = !m_IsShow;
        Refresh(m_IsShow);
        OnToggle(m_IsShow);
    }

    private void Refresh(bool isShow)
    {
        if (m_GoShow != null)
        {
            m_GoShow.SetActive(isShow);
        }

        if (m_GoHide != null)
        {
            m_GoHide.SetActive(!isShow);
        }
    }

    /// <summary>
    /// Runs on NGUI's click message and flips the state.
    /// </summary>
    private void OnClick()
    {
        Toggle();
    }

    private void OnToggle(bool isShow)
    {
        if (m_OnToggle != null)
        {
            m_OnToggle(isShow);
        }
    }

    #endregion

    #region 成员

    private Callback<bool> m_OnToggle;
    private bool m_IsShow = false;

    #endregion
}
