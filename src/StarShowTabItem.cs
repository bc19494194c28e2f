/*
 * One tab button: a click is passed to the controller's OnCheckTab, and the controller sets its
 * checked look and its tip badge.
 */
using PrideLor.Client.Common;
using UnityEngine;

public class StarShowTabItem : MonoBehaviour
{
    [SerializeField] StarShowTabType m_TabType;
    [SerializeField] StarShowCtrl m_MainCtrl;
    [SerializeField] Transform m_TransPop;
    [SerializeField] GameObject m_GoCheckedIcon;
    [SerializeField] GameObject m_GoCheckedEffect;
    [SerializeField] UISprite m_SprBg;
    [SerializeField] GameObject m_GoTips;

    [SerializeField] Vector3 m_CheckScale = Vector3.one;
    [SerializeField] Vector3 m_UnCheckScale = Vector3.one;
    [SerializeField] Vector3 m_CheckPos = Vector3.zero;
    [SerializeField] Vector3 m_UnCheckPos = Vector3.zero;

    [SerializeField] Vector3 m_EffectOffset = Vector3.zero;

    public StarShowTabType TabType
    {
        get{ return m_TabType;}
    }

    void OnClick()
    {
        if(m_MainCtrl != null)
        {
            m_MainCtrl.OnCheckTab(m_TabType);
        }
    }

    /// <summary>
    /// Does nothing while the tab is inactive in the hierarchy. When checked, it scales the
    /// background, moves the pop element, shows the checked icon and moves the shared effect onto
    /// this tab.
    /// </summary>
    public void SetState(bool check)
    {
        if(gameObject.activeInHierarchy)
        {
            if(m_SprBg != null)
            {
                m_SprBg.transform.localScale = check ? m_CheckScale : m_UnCheckScale;
            }
            if(m_TransPop != null)
            {
                m_TransPop.localPosition = check ? m_CheckPos : m_UnCheckPos;
            }
            if(m_GoCheckedIcon != null)
            {
                m_GoCheckedIcon.SetActive(check);
            }
            if(m_GoCheckedEffect != null && check)
            {
                // Only the checked tab reparents the effect, so the effect stays on the tab that
                // was checked last.
                m_GoCheckedEffect.transform.parent = transform;
                m_GoCheckedEffect.transform.localPosition = m_EffectOffset;
            }
        }
    }

    public void SetTips(bool isShow)
    {
        if(m_GoTips != null)
        {
            m_GoTips.SetActive(isShow);
        }
    }
}
