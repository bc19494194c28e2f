/*
 * Shows the popup of actions for one studio player. ShowOption keeps the chosen player and turns
 * on only the requested option objects. It then sizes the background to fit, puts the arrow at its
 * lower edge, and moves the popup vertically next to the clicked slot. Scan opens the player's
 * info card, kick out passes the role id to the interior controller, and every button, including a
 * click outside, hides the popup and clears the player.
 */
using System.Collections.Generic;

using PrideLor.Client.Logic.Studio;
using UnityEngine;


public class StudioUI_PlayerOptions : MonoBehaviour
{
    [SerializeField]
    private Transform m_BackgroundTran;
    [SerializeField]
    private Transform m_OptionParentTran;
    [SerializeField]
    private UIGrid m_OptionGrid;
    [SerializeField]
    private Camera m_StudioPlayerListCamera;
    [SerializeField]
    private UISprite m_ArrowSprite;

    [SerializeField]
    private GameObject m_ScanObject;
    [SerializeField]
    private GameObject m_KickedOutObject;

    [SerializeField]
    private StudioUI_InteriorCtrl mStudioInteriorCtrl;

    private StudioPlayerInfo mCurPlayerInfo;

    /// <summary>
    /// Starts hidden, so the popup appears only after a slot has been clicked.
    /// </summary>
    void Awake()
    {
        HideOption();
    }

    public void ShowOption(StudioPlayerInfo info, Transform targetTran, List<StudioOperateType> operateTypes)
    {
        mCurPlayerInfo = info;

        Show(operateTypes);

        Vector3 scale = m_BackgroundTran.localScale;
        scale.y = 32 + operateTypes.Count * m_OptionGrid.cellHeight;
        m_BackgroundTran.localScale = scale;
        Vector3 pos = m_ArrowSprite.transform.localPosition;
        pos.y = -m_BackgroundTran.localScale.y / 2;
        m_ArrowSprite.transform.localPosition = pos;

        // A point scale.y above the slot in its parent's space is turned into world space. Both
        // points are projected by the list camera, their screen midpoint is turned back into world
        // space, and only its y is given to the popup.
        Vector3 targetPos = targetTran.localPosition;
        targetPos.y += scale.y;

        Vector3 targetPos3 = targetTran.parent.TransformPoint(targetPos);
        targetPos3.z = 0;

        Vector3 targetPosTmp = targetTran.position;
        targetPosTmp.z = 0;
        Vector3 targetPos1 = m_StudioPlayerListCamera.WorldToScreenPoint(targetPosTmp);
        Vector3 targetPos2 = m_StudioPlayerListCamera.WorldToScreenPoint(targetPos3) - targetPos1;
        Vector3 targetPos4 = m_StudioPlayerListCamera.ScreenToWorldPoint(targetPos1 + targetPos2 / 2);
        Vector3 optionsPos = m_OptionParentTran.position;
        optionsPos.y = targetPos4.y;
        m_OptionParentTran.position = optionsPos;
    }

    public void HideOption()
    {
        gameObject.SetActive(false);
        mCurPlayerInfo = null;
    }

    private void Show(List<StudioOperateType> optionTypes)
    {
        GameObject obj = null;
        // Walks every enum value from Scan up to Max, not including Max. Values with no object in
        // GetObject return null and are skipped.
        for (StudioOperateType item = StudioOperateType.Scan; item < StudioOperateType.Max; item++)
        {
            obj = GetObject(item);
            if (obj != null)
            {
                obj.SetActive(optionTypes.Contains(item));
            }
        }
        // Asks the grid to lay out its children again, so hidden options leave no gaps.
        m_OptionGrid.repositionNow = true;
        gameObject.SetActive(true);
    }

    private GameObject GetObject(StudioOperateType optionType)
    {
        GameObject obj = null;
        switch (optionType)
        {
            case StudioOperateType.Scan:
                obj = m_ScanObject;
                break;
            case StudioOperateType.KickedOut:
                obj = m_KickedOutObject;
                break;
        }

        return obj;
    }

    private void OnScanClickEvent()
    {
        if (mCurPlayerInfo != null)
        {           
            // Asks for the selected player's info card before the popup is hidden and the player
            // is cleared.
            MainLogic.RequestViewInfocard(mCurPlayerInfo.m_nRoleId);            
        }
        HideOption();
    }

    private void OnOutClickEvent()
    {
        if (mStudioInteriorCtrl != null && mCurPlayerInfo != null)
        {
            // Kicking needs both the interior controller and a selected player; in either case the
            // popup closes.
            mStudioInteriorCtrl.RequestKickOutPlayer(mCurPlayerInfo.m_nRoleId);
        }
        HideOption();
    }

    private void OnOptionOutClickEvent()
    {
        HideOption();
    }
}
