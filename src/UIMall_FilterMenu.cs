/*
 * Carries a sex type and mall category pair, and shows a guide bubble over the coat filter when
 * the mall's filter menu opens during the coat-filter guide step.
 */
using UnityEngine;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Common;

public class MallChangeRoleParam
{
    public PrideLor.Client.Common.Sex_Type m_SexType;
    public PrideLor.Client.Common.MallUICategory m_Category;

    public MallChangeRoleParam( PrideLor.Client.Common.Sex_Type sexType, PrideLor.Client.Common.MallUICategory category )
    {
        m_SexType = sexType;
        m_Category = category;
    }
}

public class UIMall_FilterMenu : MonoBehaviour
{
    [SerializeField]
    Camera m_MyCamera;
    [SerializeField]
    Transform m_FilterCoatTL;
    [SerializeField]
    Transform m_FilterCoatBR;

    /// <summary>
    /// Converts the two corner transforms to screen points through m_MyCamera so the bubble frames
    /// the filter area from top-left to bottom-right; in any other guide step nothing happens.
    /// </summary>
    void OnMenuMax()
    {
        if ( MainLogic.ProcGuideStep == ProcGuide.Mall_ToFilterCoat )
        {
            Vector3 pos1 = m_MyCamera.WorldToScreenPoint( m_FilterCoatTL.position );
            Vector3 pos2 = m_MyCamera.WorldToScreenPoint( m_FilterCoatBR.position );
            string guidetext = SystemTips.GetTipsContent("ProcGuide_ToFilterCoat");
            ProcGuideControl.ShowGuide( pos1, pos2, BubblePos.TL, guidetext );
        }
    }
}
