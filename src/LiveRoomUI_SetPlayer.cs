/*
 * Collects role IDs from a set of input fields and passes them to LiveRoomUI_Ctrl.UpdatePlayer,
 * then clears and closes the panel. Empty fields count as 0, a non-numeric field rejects the whole
 * input with a tip, and all-zero input is refused with another tip.
 */
using UnityEngine;
using PrideLor.Client.Logic.Tips;
using PrideLor.Client.Data.Tips;

public class LiveRoomUI_SetPlayer : MonoBehaviour 
{
    [SerializeField]
    private LiveRoomUI_Ctrl mLiveRoomUICtrl;
    [SerializeField]
    private UIInput[] mPlayerItem;
	
    void OnClickCloseBtn()
    {
        CloseSetPlayer();
    }

    void OnClickSureBtn()
    {
        // One slot per input field in field order, so UpdatePlayer receives zeros in the positions
        // of empty fields.
        uint[] RoleId = new uint[mPlayerItem.Length];

        // 输入的是合法的
        if (CheckInput(ref RoleId))
        {
            if (mLiveRoomUICtrl != null)
            {
                uint count = 0;

                for (int i = 0; i < RoleId.Length; i++)
                {
                    count += RoleId[i];
                }

                // A sum of 0 means every field was empty or 0, so nothing is sent and the panel
                // stays open.
                if (count == 0)
                {
                    TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("LiveMode_SetPlayerFail"), null);
                    return;
                }

                if (mLiveRoomUICtrl != null)
                {
                    mLiveRoomUICtrl.UpdatePlayer(RoleId);
                }
                CloseSetPlayer();
            }
        }
        else
        {
            TipsBoxMgr.ShowOKTipsBox(SystemTips.GetTipsContent("LiveRoom_InputInValidID"), null);
        }
    }

    /// <summary>
    /// Stops at the first non-numeric field; slots before it are already written, but the caller
    /// then sends nothing.
    /// </summary>
    bool CheckInput(ref uint[] roleId)
    {
        for (int i = 0; i < mPlayerItem.Length; i++)
        {
            string strPlayerId = mPlayerItem[i].text;
            int playerId = 0;
            if (strPlayerId == string.Empty)
            {
                roleId[i] = 0;
                continue;
            }

            if (!int.TryParse(strPlayerId, out playerId))
            {
                return false;
            }

            roleId[i] = (uint)playerId;
        }

        return true;
    }

    void CloseSetPlayer()
    {
        for (int i = 0; i < mPlayerItem.Length; i++)
        {
            mPlayerItem[i].text = string.Empty;
        }
        
        this.gameObject.SetActive(false);
    }
}
