using UnityEngine;

/// <summary>
/// Shows the reply to this player's own request: the agree panel or the refuse panel with reason.
/// </summary>
public class CoupleUI_AppResControl : MonoBehaviour
{
    [SerializeField]
    CoupleUI_AcceptControl m_AcceptControl;

    [SerializeField]
    GameObject m_AgreeCon;
    [SerializeField]
    UILabel m_RoleName_1;
    [SerializeField]
    GameObject m_RefuseCon;
    [SerializeField]
    UILabel m_RoleName_2;
    [SerializeField]
    UILabel m_Reason;

    PrideLor.Client.Network.Couple.CoupleApplyResData m_ApplyRes;

    public void Show(PrideLor.Client.Network.Couple.CoupleApplyResData applyRes)
    {
        m_ApplyRes = applyRes;
        if (m_ApplyRes != null)
        {
            // Exactly one of the two panels is active after Show.
            if (m_ApplyRes.m_IsAgree)
            {
                m_AgreeCon.SetActive(true);
                m_RefuseCon.SetActive(false);
                m_RoleName_1.text = m_ApplyRes.m_RoleName;
            }
            else
            {
                m_AgreeCon.SetActive(false);
                m_RefuseCon.SetActive(true);
                m_RoleName_2.text = m_ApplyRes.m_RoleName;
                m_Reason.text = m_ApplyRes.m_Reason;
            }
        }
    }

    // 查看
    void OnClickViewBtn()
    {
        if (m_ApplyRes != null
            && m_ApplyRes.m_RoleId != 0
            && !PrideLor.Client.Logic.CommonLogicData.IsMainPlayer(m_ApplyRes.m_RoleId))
        {
            // Same id-0 and own-player guard as the other view buttons.
            MainLogic.RequestViewInfocard(m_ApplyRes.m_RoleId);
        }
    }

    //关闭
    void OnClickCloseBtn()
    {
        m_AcceptControl.CloseAccept();
    }
}
