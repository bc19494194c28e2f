/*
 * Receives animation events from the treasure animations and forwards them to CatTreasure_Control.
 * Based on that controller's flags, it refreshes the main window, replays the current treasure
 * animation, plays the special animation or shows the end reward.
 */
using UnityEngine;

public class CatTreasure_AniEvents : MonoBehaviour 
{
    #region Auto Serialize Field
    [SerializeField]
    private CatTreasure_Control m_TreasureCtrl;
    #endregion

    #region Public Method
    public void SwitchRefreshWnd(AnimationEvent aniEvent)
    {
        if (m_TreasureCtrl != null)
        {
            m_TreasureCtrl.RefreshMainWnd();
        }
    }

    /// <summary>
    /// Odd-numbered events replay the current treasure animation. Every second event plays the
    /// special animation when m_HasSpecial is set, otherwise shows the end reward, and then resets
    /// the count. Example: event 1 gives count 1 and a replay; event 2 gives count 2, the result,
    /// and a reset to 0.
    /// </summary>
    public void ShowRewardOrSpecial(AnimationEvent aniEvent)
    {
        ++m_PlayNumber;

        if ( m_TreasureCtrl != null )
        {
            if ( m_PlayNumber % 2 == 0 )
            {
                if (m_TreasureCtrl.m_HasSpecial)
                {
                    m_TreasureCtrl.PlaySpecialEffect();
                    m_TreasureCtrl.PlaySpecialAni();
                }
                else
                {
                    m_TreasureCtrl.ShowEndReward();
                }

                m_PlayNumber = 0;
            }
            else
            {
                m_TreasureCtrl.SelectPlayAni(m_TreasureCtrl.m_CurAniTreasure);
            }
        }
    }

    public void ShowEndReward(AnimationEvent aniEvent)
    {
        if (m_TreasureCtrl != null)
        {
            m_TreasureCtrl.PlaySpecialEffect();
            m_TreasureCtrl.ShowEndReward();
        }
    }

    public void RefreshAfterCloseEnd(AnimationEvent aniEvent)
    {
        if (m_TreasureCtrl != null)
        {
            // The flag is cleared after one tips prompt, so the next close event refreshes the
            // main window instead.
            if (m_TreasureCtrl.m_NeedShowBindMB)
            {
                m_TreasureCtrl.ShowOpenTips(PrideLor.Client.Common.StartType.TriggerStart, PrideLor.Client.Logic.CatTreasure.CatTreasureLogic.RequestTreasureInfo);
                m_TreasureCtrl.m_NeedShowBindMB = false;
            }
            else
            {
                m_TreasureCtrl.RefreshMainWnd();
                m_TreasureCtrl.PlaySpecialEffect();
            }
        }
    }
    #endregion   

    #region Private Field
    private int m_PlayNumber = 0;
    #endregion
}
