/*
 * Popup of actions for a ranking row: ShowOptions records the chosen rank record and moves the
 * popup vertically beside the row, kept inside two marker transforms, and the scan action hides it
 * and asks the control for couple info by couple id.
 */
using PrideLor.Client.Network.Wedding;
using UnityEngine;

public class WeddingHallUI_RankingOptionList : MonoBehaviour {
    [SerializeField]
    private Transform m_TopLeftTran;
    [SerializeField]
    private Transform m_BottonRightTran;
    [SerializeField]
    private Transform m_OptionParentTran;
    [SerializeField]
    private Camera m_FriendListCamera;
    [SerializeField]
    private WeddingHallUI_Control m_control;
    private BlessingRankItemInfo m_CurSelInfo;

    private void OnScanClickEvent() {
        if (m_CurSelInfo != null) {
            gameObject.SetActive(false);
            m_control.RequestCoupleInfo(m_CurSelInfo.m_nCoupleId);
        } else {
            Debug.LogError("Current selected SelectedItem is null.");
        }
    }
    
    /// <summary>
    /// Reads from the last record passed to ShowOptions; rows compare their rank id with it to set
    /// their mark.
    /// </summary>
    public uint CurrentSelID {
        get { return m_CurSelInfo.m_nRankId; }
    }

    public void UpdateUnitItem () {
        m_control.UpdateItemMark();
    }

    public void ShowOptions(Transform targetTran, BlessingRankItemInfo rankInfo) {
        m_CurSelInfo = rankInfo;

        gameObject.SetActive(true);

        Vector3 topPos              = m_FriendListCamera.WorldToScreenPoint(m_TopLeftTran.position);
        Vector3 bottomPos           = m_FriendListCamera.WorldToScreenPoint(m_BottonRightTran.position);

        Vector3 selfTrans           = targetTran.localPosition;
        Vector3 localNewPos         = targetTran.parent.TransformPoint(selfTrans);
        localNewPos.z               = 0f;

        Vector3 tPos                = targetTran.position;
        tPos.z                      = 0f;
        Vector3 itemScreenPos       = m_FriendListCamera.WorldToScreenPoint(tPos);
        // Screen-space offset between two z-flattened versions of the row's position, used as the
        // row height in the clamp below.
        Vector3 itemSize            = m_FriendListCamera.WorldToScreenPoint(localNewPos) - itemScreenPos;

        // If half that height reaches above the top marker, the centre is pulled down to fit;
        // otherwise, if it reaches below the bottom marker, it is pushed up.
        if (itemScreenPos.y + itemSize.y / 2f > topPos.y) {
            itemScreenPos.y     = topPos.y - itemSize.y / 2f;
        } else if (itemScreenPos.y - itemSize.y / 2f < bottomPos.y) {
            itemScreenPos.y     = bottomPos.y + itemSize.y / 2f;
        }

        Vector3 worldTemp           = m_FriendListCamera.ScreenToWorldPoint(itemScreenPos);
        Vector3 localPos            = m_OptionParentTran.position;
        // Only y is taken from the clamped point, so the popup keeps its own x and z.
        localPos.y                  = worldTemp.y;
        m_OptionParentTran.position = localPos;

        worldTemp                   = m_OptionParentTran.localPosition;
        m_OptionParentTran.localPosition = worldTemp;
    }

    private void OnBlockClickEvent () {
        gameObject.SetActive(false);
    }
}
