/*
 * Lays out one star-reward row of the dance group activity panel and forwards clicks on its
 * description to the MyDanceGroupUI_Activity controller, together with the row's star level.
 * SetInfo alternates the star's side by level parity and shows the row only for levels the group
 * has already passed.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Logic.DanceGroup;
using PrideLor.Client.Network.DanceGroup;

public class DanceGroupHanllUI_ActivityStarResItem : MonoBehaviour
{
    #region Internal data
    [HideInInspector]
    public MyDanceGroupUI_Activity m_Control;
    [HideInInspector]
    public ushort m_nStarLevel;

    [SerializeField]
    UISprite m_StarIconSprite;
    [SerializeField]
    UILabel m_DesLabel;
    [SerializeField]
    UISprite m_BgSprite;
    #endregion

    #region Internal logic

    void OnDesClick()
    {
        m_Control.ShowStarResTips(m_nStarLevel);
    }

    #endregion

    #region Extern logic
    public void SetInfo(ushort nStarLevel, MyDanceGroupUI_Activity control, DanceGroupActivityStarBaseInfo info)
    {
        m_nStarLevel = nStarLevel;
        m_Control = control;

        // Even levels put the star at x -80 with the label and background at 0. Odd levels put the
        // star at x 48 and shift the label and background to -40, so consecutive rows alternate
        // sides.
        if (m_nStarLevel % 2 == 0)
        {
            //星星靠左
            m_StarIconSprite.cachedTransform.localPosition = new Vector3(-80.0F, 0.0F, -1.0F);
            m_DesLabel.cachedTransform.localPosition = new Vector3(0.0F, 0.0F, -5.0F);
            m_BgSprite.cachedTransform.localPosition = new Vector3(0.0F, 0.0F, 0.0F);
        }
        else
        {
            //星星靠右
            m_StarIconSprite.cachedTransform.localPosition = new Vector3(48.0F, 0.0F, -1.0F);
            m_DesLabel.cachedTransform.localPosition = new Vector3(-40.0F, 0.0F, -5.0F);
            m_BgSprite.cachedTransform.localPosition = new Vector3(-40.0F, 0.0F, 0.0F);
        }

	    // With the group at level 3, rows 1 and 2 are shown and rows 3 and up are hidden.
	    if(MyDanceGroupData.m_activityInfo.m_nStarLevel > m_nStarLevel)
		{
			this.gameObject.SetActive(true);
		}
		else
		{
			this.gameObject.SetActive(false);
		}

        if (info != null)
        {
            m_DesLabel.text = info.m_strName;
        }
    }

    #endregion Extern logic
}
