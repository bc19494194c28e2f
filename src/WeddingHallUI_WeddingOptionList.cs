/*
 * Popup of actions for a wedding row: ShowOption stores the selected wedding, decides which of
 * scan, send money and bless to show, sizes the background to that count and places the popup
 * above the clicked row within two marker transforms. Each action hides the popup first, then
 * sends a network request, opens the red envelope window or asks the control for couple info.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Logic;
using PrideLor.Client.Logic.Loading;
using PrideLor.Client.Network;
using PrideLor.Client.Network.Wedding;
using UnityEngine;

public class WeddingHallUI_WeddingOptionList : MonoBehaviour {
    [SerializeField]
    private UIGrid grid;
    [SerializeField]
    private GameObject OptionScan;
    [SerializeField]
    private GameObject OptionBless;
    [SerializeField]
    private GameObject OptionSendMoney;
    [SerializeField]
    private Transform m_TopLeftTran;
    [SerializeField]
    private Transform m_BottonRightTran;
    [SerializeField]
    private Transform m_BackgroundTran;
    [SerializeField]
    private Transform m_OptionParentTran;
    [SerializeField]
    private Camera m_FriendListCamera;
    [SerializeField]
    private WeddingHallUI_Control m_Control;
    private WeddingStatusItemInfo m_CurSelInfo;

    public void ShowOption(Transform targetTran, WeddingStatusItemInfo m_CurSelInfo) {
        this.m_CurSelInfo  = m_CurSelInfo;

        gameObject.SetActive(true);
        
        HideAllOptions();
        // Options are hidden first so SetOptions only has to turn on the ones that apply; it
        // returns how many are visible.
        int totalCount = SetOptions(m_CurSelInfo);
        // Makes the grid re-lay out the changed set of options.
        grid.repositionNow = true;
        Vector3 backgoundScale = m_BackgroundTran.localScale;
        // Height is 32 plus 52 per option, e.g. 3 options give 188 and scan alone gives 84.
        backgoundScale.y = 32 + totalCount * 52;
        m_BackgroundTran.localScale = backgoundScale;

        //获取选项卡界面的位置
        Vector3 topPos              = m_FriendListCamera.WorldToScreenPoint(m_TopLeftTran.position);
        Vector3 bottomPos           = m_FriendListCamera.WorldToScreenPoint(m_BottonRightTran.position);
        
        //把选项窗口设置在偏上面
        Vector3 newSelfTrans        = targetTran.localPosition;
        // Raising the row's local y by the background height makes the offset computed below span
        // the popup's height.
        newSelfTrans.y              += backgoundScale.y;
        Vector3 localNewPos         = targetTran.parent.TransformPoint(newSelfTrans);
        localNewPos.z               = 0f;

        //屏幕坐标调整
        Vector3 tPos                = targetTran.position;
        tPos.z                      = 0f;
        Vector3 itemScreenPos       = m_FriendListCamera.WorldToScreenPoint(tPos);
        // Screen-space height of the popup measured from the row, used in the clamp against the
        // markers.
        Vector3 itemSize            = m_FriendListCamera.WorldToScreenPoint(localNewPos) - itemScreenPos;
        
        //处理上下边界
        if (itemScreenPos.y + itemSize.y / 2f > topPos.y) {
            itemScreenPos.y     = topPos.y - itemSize.y / 2f;
        } else if (itemScreenPos.y - itemSize.y / 2f < bottomPos.y) {
            itemScreenPos.y     = bottomPos.y + itemSize.y / 2f;
        }

        //换算成世界坐标调整cam
        Vector3 worldTemp           = m_FriendListCamera.ScreenToWorldPoint(itemScreenPos);
        Vector3 localPos            = m_OptionParentTran.position;
        localPos.y                  = worldTemp.y;
        m_OptionParentTran.position = localPos;

        worldTemp                   = m_OptionParentTran.localPosition;
        // After the clamped y is applied, local y is raised by half the background, e.g. 94 for
        // three options, lifting the popup by half its height.
        worldTemp.y                 += backgoundScale.y / 2;
        m_OptionParentTran.localPosition = worldTemp;
    }

    private int SetOptions(WeddingStatusItemInfo m_CurSelInfo) {
        int total               = 0;
        // Scan is always offered, so the count is at least 1.
        OptionScan.SetActive(true);
        total                   ++;
        PlayerBase player       = CommonLogicData.MainPlayer;
        
        // Without a main player or its role attributes only scan is shown.
        if (player != null && player.RoleAttr != null) {
            uint roleID         = player.RoleAttr.RoleID;
            bool isNotCouple    = roleID != m_CurSelInfo.m_groomId && roleID != m_CurSelInfo.m_brideId;
            // Send money needs a viewer who is neither groom nor bride and a running wedding;
            // bless also needs the wedding not yet blessed.
            if (isNotCouple && m_CurSelInfo.m_bIsRunning) {
                OptionSendMoney.SetActive(true);
                total           ++;

                if (!m_CurSelInfo.m_bBlessed) {
                    OptionBless.SetActive(true);
                    total       ++;
                }
            }
        }

        return total;
    }

    private void HideAllOptions() {
        OptionBless.SetActive(false);
        OptionSendMoney.SetActive(false);
        OptionScan.SetActive(false);
    }

    private void OnScanClickEvent() {
        if (m_CurSelInfo != null) {
            gameObject.SetActive(false);
            
            // A running wedding asks for its blessing value and waits for the result; otherwise
            // couple info is requested.
            if (m_CurSelInfo.m_bIsRunning) {
                NetworkMgr.SendMsg(new GameMsg_C2S_GetBlessingValue() {
                    coupleID = m_CurSelInfo.m_nPairId
                });

                MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_GetBlessingValueResult);
            } else {
                m_Control.RequestCoupleInfo(m_CurSelInfo.m_nPairId);
            }
        } else {
            Debug.LogError("Current selected SelectedItem is null.");
        }
    }

    private void OnBlessingEvent() {
        if (m_CurSelInfo != null) {
            gameObject.SetActive(false);
            
            NetworkMgr.SendMsg(new GameMsg_C2S_BlessingPair() {
                coupleID = m_CurSelInfo.m_nPairId
            });

            // Waits for either the success or the error reply to the blessing.
            MsgWaitMgr.StartWaiting(GameMsgType.MSG_S2C_BlessingPairSuc, GameMsgType.MSG_S2C_BlessingError);
        } else {
            Debug.LogError("Current selected SelectedItem is null.");
        }
    }

    private void OnSendMoneyEvent() {
        if (m_CurSelInfo != null) {
            gameObject.SetActive(false);
            // Opens the red envelope window for this pair instead of sending anything here.
            UIMgr.ShowUISync(UIFlag.ui_sendredenvelope, m_CurSelInfo.m_nPairId);
        } else {
            Debug.LogError("Current selected SelectedItem is null.");
        }
    }

    private void OnBlockClickEvent () {
        gameObject.SetActive(false);
    }
}
