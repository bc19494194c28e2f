/*
 * Shows and toggles the ten-times mode of a lantern room. SetTenTimeState picks host or guest
 * widgets, and SetTenTimeCount shows the free or paid remaining count from LanternData.
 * OnCheckTenTime gates switching on: it offers a purchase when no chances or not enough crystals
 * remain. Otherwise it shows a one-time explanation before asking m_WndControl to flip the state.
 */
using PrideLor.Client.Common;
using PrideLor.Client.Data.Tips;
using PrideLor.Client.Logic.Lantern;
using PrideLor.Client.Logic.Room;
using PrideLor.Client.Logic.Tips;
using UnityEngine;

public class LanternRoom_TenTimeInfo : MonoBehaviour
{
    [SerializeField]
    private LanternRoom_WndControl m_WndControl;

    [SerializeField]
    private UILabel m_LabelCount;
    [SerializeField]
    private UISprite m_SpriteCheck;
    [SerializeField]
    private UISprite m_SpriteState;
    [SerializeField]
    private UIImageButton m_BtnState;

    public void SetTenTimeInfo()
    {
        if (RoomData.RoomType == CreateRoomType.Lantern)
        {
            this.SetTenTimeState();
            this.SetTenTimeCount();
        }
        else
        {
            Debug.LogError("This is NOT a Lantern Room !");
        }
    }

    /// <summary>
    /// The host gets the clickable button with a state sprite marking ten-times mode; other members
    /// only see a read-only check sprite.
    /// </summary>
    public void SetTenTimeState()
    {
        if (RoomData.RoomType == CreateRoomType.Lantern)
        {
            if (RoomData.IsHost)
            {
                this.m_SpriteCheck.gameObject.SetActive(false);
                this.m_BtnState.gameObject.SetActive(true);
                this.m_SpriteState.gameObject.SetActive(RoomData.IsTenTimes);
            }
            else
            {
                this.m_SpriteCheck.gameObject.SetActive(RoomData.IsTenTimes);
                this.m_BtnState.gameObject.SetActive(false);
            }
        }
        else
        {
            Debug.LogError("This is NOT a Lantern Room !");
        }
    }

    public void SetTenTimeCount()
    {
        if (RoomData.RoomType == CreateRoomType.Lantern)
        {
            // As in the player slots, any free count above zero shows the free text instead of the
            // paid count.
            if (LanternData.m_nFreeTenTimeCount > 0)
            {
                this.m_LabelCount.text = SystemTips.GetTipsContent("LanternTenTimeFree");
            }
            else
            {
                this.m_LabelCount.text = LanternData.m_nTenTimeCount.ToString();
            }
        }
        else
        {
            Debug.LogError("This is NOT a Lantern Room !");
        }
    }

    private void OnCheckTenTime()
    {
        // Ten-times cost is ten single runs, e.g. CrystalNeed 5 gives 50; the result is truncated
        // to ushort.
        ushort tempCurCrystalNeed = (ushort)(RoomData.CrystalNeed * 10);
        string tempText = null;
        bool tempNeedShowTips = true;
        // The chance and crystal checks apply only when switching ten-times on; switching off
        // always reaches the tips branch below.
        if (!RoomData.IsTenTimes)
        {
            // With no free and no paid chances left, the yes-no box offers the ten-times purchase
            // instead of changing state.
            if (LanternData.m_nFreeTenTimeCount <= 0 && LanternData.m_nTenTimeCount <= 0)
            {
                tempNeedShowTips = false;
                tempText = SystemTips.GetTipsContent("LanternTenTimeNoChance");
                TipsBoxMgr.ShowYesNoTipsBox(tempText, new CallBKNoData(this.OnClickBuyTenTimeBtn), null);
            }
            else if (LanternData.m_CurCrystalCount < tempCurCrystalNeed)
            {
                tempNeedShowTips = false;
                tempText = SystemTips.GetTipsContent("LanternTenTimeNoVit");
                TipsBoxMgr.ShowYesNoTipsBox(tempText, new CallBKNoData(this.DoButCrystal), null);
            }
        }

        if (tempNeedShowTips)
        {
            // The explanation box is shown once, guarded by a flag in LanternData, and the state
            // changes only when it is confirmed; later toggles change state directly.
            if (!LanternData.m_bAlredyShowTips)
            {
                LanternData.m_bAlredyShowTips = true;
                tempText = SystemTips.GetTipsContent("LanternTenTimeTips");
                TipsBoxMgr.ShowOKTipsBox(tempText, new CallBKNoData(this.DoChangeTenTimeState));
            }
            else
            {
                this.DoChangeTenTimeState();
            }
        }
    }

    /// <summary>
    /// Passes the inverse of the current RoomData flag, so the displayed state follows RoomData
    /// rather than local UI state.
    /// </summary>
    private void DoChangeTenTimeState()
    {
        this.m_WndControl.ChangeTenTimeState(!RoomData.IsTenTimes);
    }

    private void OnClickBuyTenTimeBtn()
    {
        this.m_WndControl.ShowTenTimeTrade();
    }
    private void DoButCrystal()
    {
        UIMgr.ShowUISync(UIFlag.ui_lanterncrystaltrade);
    }
}
