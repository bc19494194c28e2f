/*
 * Registers every PlayMakerNetWorkInstance in the scene once, on Awake. Each one gets a fresh
 * PlayMakerFSMInfo carrying a sequential FSM ID and its main event name, and has its location type
 * set. On Start the manager subscribes to server PlayMaker broadcasts, and each incoming message
 * fires the named event on every registered FSM whose ID matches.
 */
using UnityEngine;
using HutongGames.PlayMaker;
using PrideLor.Client.Network.PlayMakerExtend;
using PrideLor.Client.Network;
using Stage.Enum;

public class PlayMakerNetWorkManger : NetMonoBehaviour
{
    private PlayMakerNetWorkInstance[] m_PM_FSMs;

    public SenceLocationType LocationType = SenceLocationType.eSenceLocationType_AmuseRoom;

    private void Awake()
    {
        m_PM_FSMs = (PlayMakerNetWorkInstance[])GameObject.FindObjectsOfType(typeof(PlayMakerNetWorkInstance));

        for (int i = 0; i < m_PM_FSMs.Length; ++i)
        {
            // Any existing FSM info, including added parameters, is replaced; for example, the
            // third instance found gets ID 3.
            m_PM_FSMs[i].m_PlayMakerData = new PlayMakerFSMInfo(0, string.Empty);
            if (m_PM_FSMs[i].m_PlayMakerData.m_FSM_ID == 0)
            {
                m_PM_FSMs[i].m_PlayMakerData.m_FSM_ID = i + 1;
                m_PM_FSMs[i].m_PlayMakerData.m_Fsm_EventName = m_PM_FSMs[i].m_MainEvent;
                m_PM_FSMs[i].LocationType = LocationType;
            }
        }
    }
    private void Start()
    {
        NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_PlayMakerBroadcast, OnSeverBroadcast);  
    }

    public void OnSeverBroadcast(GameMsgBase msg)
    {
        GameMsg_S2C_PlayMakerBroadcast recvMsg = msg as GameMsg_S2C_PlayMakerBroadcast;
        // Only instances found during Awake are checked, so ones created later never receive
        // broadcasts.
        foreach (PlayMakerNetWorkInstance item in m_PM_FSMs)
        {
            if (item.m_PlayMakerData.m_FSM_ID == recvMsg.m_FSM_ID)
            {
                item.FsmData.SendEvent(recvMsg.m_FSM_EventName);
            }
        }
    }
}
