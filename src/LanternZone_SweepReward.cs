/*
 * Shows the rewards of a successful sweep. RefreshRewardList sets up the sweep control again with
 * the UI flag set through FromUI, so its labels and button are read from LanternData again, then
 * fills the reward list from the success message. Closing hides the object and resets the list's
 * cache.
 */
using UnityEngine;
using PrideLor.Client.Common;
using PrideLor.Client.Network.Lantern;

public class LanternZone_SweepReward : MonoBehaviour {
    [SerializeField] private   LanternZone_SweepRewardList m_SweepRewardList;
    [SerializeField] private   GameObject                  m_LoadingAni;
    [SerializeField] private   LanternZone_StageSweep      m_StageSweep;
    private                    UIFlag                      m_FromUI;

    public UIFlag FromUI
    {
        set
        {
            m_FromUI = value;
        }
    }
    public void RefreshRewardList(GameMsg_S2C_QuickFinishParcloseSuc msg)
    {
        m_LoadingAni.SetActive(true);
        m_StageSweep.InitStageSweep(m_FromUI);
        m_SweepRewardList.InitItemList(msg);
        m_LoadingAni.SetActive(false);
    }

    private void OnClickClose()
    {
        gameObject.SetActive(false);
        m_SweepRewardList.ResetCache();
    }
}
