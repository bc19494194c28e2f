/*
 * Runs the divorce fingerprint button: holding it fades in a fingerprint, then a yes/no box asks
 * to request or agree to the divorce. InitFingerprint is both the reset path and the box's No
 * callback, so declining returns the button to its waiting state.
 */
using PrideLor.Client.Network;
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Loader;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Data;
using PrideLor.Client.Data.Item;
using static PrideLor.Client.Data.StaticData;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Divorce;
using PrideLor.Client.Logic.Prefab;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Network.Divorce;

/// <summary>
/// 指纹按钮
/// </summary>
public class DivorceUI_Fingerprint : MonoBehaviour
{
    [SerializeField]
    DivorceUI_Control m_Control;
    [SerializeField]
    BoxCollider m_PressCollider;
    [SerializeField]
    UISprite m_Fingerprint;
    [SerializeField]
    TweenAlpha m_FingerprintAlpha;
    [SerializeField]
    Transform m_FingerprintDock;
    [SerializeField]
    FingerprintType m_Type = FingerprintType.AgreeDivorce;

    /// <summary>
    /// Set once the fingerprint is complete; while false, releasing the press cancels the attempt.
    /// </summary>
    bool m_FingerprintSuc = false;
    
	public void InitFingerprint()
    {
        m_FingerprintSuc = false;

        m_PressCollider.enabled = true;

        m_Fingerprint.alpha = 0;

        // Reset rewinds the fade, so the next press starts again from alpha 0.
        m_FingerprintAlpha.Reset();
        m_FingerprintAlpha.enabled = false;

        string content = SystemTips.GetTipsContent("Divorce_Fingerprint");
        DynamicPrefabMgr.Instance.BubbleTips.Attach(m_FingerprintDock, Vector3.zero, BubblePos.TL, content);
    }

    void OnPress(bool pressed)
    {
        if (pressed)
        {
            DynamicPrefabMgr.Instance.BubbleTips.Detach();

            if (!m_FingerprintSuc)
                m_FingerprintAlpha.enabled = true;
        }
        else
        {
            // Letting go before completion restores alpha 0, the collider and the bubble tip.
            if (!m_FingerprintSuc)
                InitFingerprint();
        }
    }

    void OnPressedFingerprint()
    {
        m_FingerprintSuc = true;

        // The collider is disabled so the button can't be pressed again while the yes/no box is
        // open; InitFingerprint turns it back on.
        m_PressCollider.enabled = false;

        m_Fingerprint.alpha = 1;
        m_FingerprintAlpha.enabled = false;

        DynamicPrefabMgr.Instance.BubbleTips.Detach();

        if (m_Type == FingerprintType.RequestDivorce)
        {
            string content = string.Empty;
            CItemInfo info = ItemDataMgr.GetByID(DivorceData.m_DivorceItemID);
            // When the item is found, its name goes into the tip text; otherwise a second tip
            // without the name is used.
            if (info != null)
            {
                content = SystemTips.GetTipsContent("Divorce_RequestDivorce_1", string.Empty, info.m_strName);
            }
            else
            {
                content = SystemTips.GetTipsContent("Divorce_RequestDivorce_2");
            }

            TipsBoxMgr.ShowYesNoTipsBox(content, DoRequestDivorce, InitFingerprint);
        }
        else if (m_Type == FingerprintType.AgreeDivorce)
        {
            string content = SystemTips.GetTipsContent("Divorce_AgreeDivorce");
            TipsBoxMgr.ShowYesNoTipsBox(content, DoAgreeDivorce, InitFingerprint);
        }
    }

    void DoRequestDivorce()
    {
        m_Control.RequestDivorce();
    }

    void DoAgreeDivorce()
    {
        m_Control.AgreeDivorce();
    }

    void OnDisable()
    {
        // 离婚气泡提示
        DynamicPrefabMgr.Instance.BubbleTips.Detach();
    }

    /// <summary>
    /// Set per instance in the inspector. On Yes, RequestDivorce leads to m_Control.RequestDivorce
    /// and AgreeDivorce leads to m_Control.AgreeDivorce.
    /// </summary>
    enum FingerprintType : byte
    {
        RequestDivorce = 0,
        AgreeDivorce = 1,
    }
}
