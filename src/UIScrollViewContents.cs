/*
 * Each content item registers itself with the scroller on Start and forwards its press and release
 * events to MathScrollPos.
 */
using UnityEngine;

public class UIScrollViewContents : MonoBehaviour 
{
    #region Fields
    [SerializeField]
    private UIScrollOnCenter m_ScrollOnCenter;
    #endregion


    private void OnPress(bool isPress) 
    {
        m_ScrollOnCenter.MathScrollPos(isPress);
    }

	// Use this for initialization
	void Start () 
    {
        m_ScrollOnCenter.Regist();
	}
}
