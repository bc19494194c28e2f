/*
 * Passes phase and level changes to a PlayMaker state machine held by the current scene's
 * StageScene. The machine is looked up at Start and again by any call that finds it missing. Each
 * call writes the FSM integers it needs before sending its event, so the state handling that event
 * reads the new values.
 */
using UnityEngine;
using HutongGames.PlayMaker;

public class HeartBeatEffectControl : MonoBehaviour
{
    PlayMakerFSM m_EffectControl = null;
    // Use this for initialization
    void Start()
    {
        GetEffectControl();
    }

    void GetEffectControl()
    {
        if (CSceneBehaviour.Current != null)
        {
            StageScene stageScene = CSceneBehaviour.Current.gameObject.GetComponent<StageScene>();
            if (stageScene != null)
            {
                m_EffectControl = stageScene.HeartBeatEffect;
            }
        }
    }
    public void OnSelectTimeBegin()
    {
        if (m_EffectControl == null)
        {
            GetEffectControl();
        }

        m_EffectControl.SendEvent("OnSelectTimeBegin");
    }

    public void OnSelectTimeEnd()
    {
        if (m_EffectControl == null)
        {
            GetEffectControl();
        } 
        m_EffectControl.SendEvent("OnSelectTimeEnd");
    }
    public void OnShowTimeBegin(int hbTeam)
    {
        if (m_EffectControl == null)
        {
            GetEffectControl();
        }

        // HB_Team is set before the event so the entered state sees this team.
        FsmInt hbteam = m_EffectControl.FsmVariables.GetFsmInt("HB_Team");
        hbteam.Value = hbTeam;
        m_EffectControl.SendEvent("OnShowTimeBegin");
    }
    public void OnShowTimeEnd()
    {
        if (m_EffectControl == null)
        {
            GetEffectControl();
        }

        m_EffectControl.SendEvent("OnShowTimeEnd");
    }
    public void SetHeartEffectLev(byte team, int lev)
    {
        if (m_EffectControl == null)
        {
            GetEffectControl();
        }
        // Team 1 drives the left effect and team 2 the right. Any other value changes nothing.
        if (team == 1)
        {
            FsmInt FsmLev_Left = m_EffectControl.FsmVariables.GetFsmInt("HB_EffectLev_Left");
            FsmLev_Left.Value = lev;
            m_EffectControl.SendEvent("OnEffectLev_Left");
        }
        else if (team == 2)
        {
            FsmInt FsmLev_Right = m_EffectControl.FsmVariables.GetFsmInt("HB_EffectLev_Right");
            FsmLev_Right.Value = lev;
            m_EffectControl.SendEvent("OnEffectLev_Right");
        }

    }
    /// <summary>
    /// 显示胜利特效
    /// </summary>
    /// <param name="hbTeam">战队</param>
    public void ShowWinnerEffect(int hbTeam)
    {
        if (m_EffectControl == null)
        {
            GetEffectControl();
        }

        // Same team variable as the show-time phase, then the match-end event.
        FsmInt hbteam = m_EffectControl.FsmVariables.GetFsmInt("HB_Team");
        hbteam.Value = hbTeam;
        m_EffectControl.SendEvent("OnMatchEnd");
    }
}
