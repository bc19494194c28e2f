/*
 * A detail panel that shows both partners' names, whether the divorce is still in progress or
 * finished, the remarry and destroy buttons, each side's signature and the divorce chat.
 * InitDetailInfo reads DivorceData and the main player, then fills each side. GetSelfSexType
 * decides which side is the local player's. Each side shows its name and print once signed; while
 * divorcing, the local player's unsigned side gets a live fingerprint control instead.
 */
using System;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Divorce;

public class DivorceUI_DetailInfo : MonoBehaviour
{
    [SerializeField]
    private GameObject m_InProgress;
    [SerializeField]
    private GameObject m_Completed;
    [SerializeField]
    private UIImageButton m_RemarryBtn;
    [SerializeField]
    private UIImageButton m_DestroyBtn;
    [SerializeField]
    private UILabel m_DivorceMoving;
    [SerializeField]
    private DivorceUI_Fingerprint m_MaleFinger;
    [SerializeField]
    private DivorceUI_Fingerprint m_FemaleFinger;
    [SerializeField]
    private UISprite m_MaleFingerSp;
    [SerializeField]
    private UISprite m_FemaleFingerSp;
    [SerializeField]
    private UILabel m_MaleName;
    [SerializeField]
    private UILabel m_FemaleName;
    [SerializeField]
    private DivorceUI_ChatList m_ChatList;

    // 初始化分手详情
    public void InitDetailInfo()
    {
        PlayerBase player = CommonLogicData.MainPlayer;
        // The integer Random.Range excludes its upper bound, so tipId is 1 to 8; for example, 3
        // gives "Divorce_Moving_3".
        Int32 tipId = UnityEngine.Random.Range(1, 9);
        m_DivorceMoving.text = SystemTips.GetTipsContent("Divorce_Moving_" + tipId.ToString());

        // 性别
        if (GetSelfSexType() == Sex_Type.Male)
        {
            // If the player or its attributes are missing, the own-name label keeps its earlier
            // text.
            if(player != null && player.RoleAttr != null){
				m_MaleName.text = player.RoleAttr.RoleName;
			}
            
            m_FemaleName.text = DivorceData.m_ExName;
        }
        else
        {
			if(player != null && player.RoleAttr != null){
				m_FemaleName.text = player.RoleAttr.RoleName;
			}
			
            m_MaleName.text = DivorceData.m_ExName;
        }

        // 未签名
        if (DivorceData.m_DivorceState == EDivorceState.EDCS_Divorcing)
        {
            m_InProgress.gameObject.SetActive(true);
            m_Completed.gameObject.SetActive(false);
            // Only the player whose id matches DivorceData.m_DivorceeID can remarry, while either
            // partner can use destroy.
            m_RemarryBtn.isEnabled = CommonLogicData.IsMainPlayer(DivorceData.m_DivorceeID) ? true : false;
            m_DestroyBtn.isEnabled = true;
        }
        // 签名
        else if (DivorceData.m_DivorceState == EDivorceState.EDCS_Divorced)
        {
            m_InProgress.gameObject.SetActive(false);
            m_Completed.gameObject.SetActive(true);
            m_RemarryBtn.isEnabled = false;
            m_DestroyBtn.isEnabled = false;
        }

        // 男
        SetMaleFingerprint();
        // 女
        SetFemaleFingerprint();
        // 聊天
        m_ChatList.InitChatInfo();
    }

    public void RefreshChatInfo()
    {
        m_ChatList.InitChatInfo();
    }

    // 男性签名指印
    private void SetMaleFingerprint()
    {
        // Everything is hidden first, so an unsigned partner's side shows nothing. The name set in
        // InitDetailInfo only becomes visible once that side has signed.
        m_MaleName.gameObject.SetActive(false);
        m_MaleFingerSp.gameObject.SetActive(false);
        m_MaleFinger.gameObject.SetActive(false);
        if (DivorceData.m_MaleHasSign)
        {
            m_MaleName.gameObject.SetActive(true);
            m_MaleFingerSp.gameObject.SetActive(true);
            m_MaleFinger.gameObject.SetActive(false);
        }
        else
        {
            // The live fingerprint appears only on the local player's own unsigned side, and only
            // while the divorce is in progress.
            if (GetSelfSexType() == Sex_Type.Male && DivorceData.m_DivorceState == EDivorceState.EDCS_Divorcing)
            {
                m_MaleName.gameObject.SetActive(false);
                m_MaleFingerSp.gameObject.SetActive(false);
                m_MaleFinger.gameObject.SetActive(true);
                m_MaleFinger.InitFingerprint();
            }
        }
    }

    /// <summary>
    /// Starts from RoleAttr.IsBoy, or Female when there is no player. A non-zero
    /// DivorceData.m_SmallRoleId overrides this: the local player is Female if that id is theirs
    /// and Male otherwise.
    /// </summary>
    private Sex_Type GetSelfSexType()
    {
        PlayerBase player = CommonLogicData.MainPlayer;
        Sex_Type sex = player != null && player.RoleAttr.IsBoy
            ? Sex_Type.Male : Sex_Type.Female;
        if (DivorceData.m_SmallRoleId != 0)
        {
            if (CommonLogicData.IsMainPlayer(DivorceData.m_SmallRoleId))
            {
                sex = Sex_Type.Female;
            }
            else
            {
                sex = Sex_Type.Male;
            }
        }

        return sex;
    }

    // 女性签名指印
    private void SetFemaleFingerprint()
    {
        m_FemaleName.gameObject.SetActive(false);
        m_FemaleFingerSp.gameObject.SetActive(false);
        m_FemaleFinger.gameObject.SetActive(false);
        if (DivorceData.m_FemaleHasSign)
        {
            m_FemaleName.gameObject.SetActive(true);
            m_FemaleFingerSp.gameObject.SetActive(true);
            m_FemaleFinger.gameObject.SetActive(false);
        }
        else
        {
            if (GetSelfSexType() == Sex_Type.Female && DivorceData.m_DivorceState == EDivorceState.EDCS_Divorcing)
            {
                m_FemaleName.gameObject.SetActive(false);
                m_FemaleFingerSp.gameObject.SetActive(false);
                m_FemaleFinger.gameObject.SetActive(true);
                m_FemaleFinger.InitFingerprint();
            }
        }
    }
}
